// Stand-in for the Unity engine's 2-D physics: boxes, contacts and forces, plainly, with no push-out.
// It is not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1); //centred on its object

        internal bool Overlaps(BoxCollider2D other)
        {
            // Ignores rotation and offset, which Unity's box collider takes into account.
            return System.Math.Abs(transform.position.x - other.transform.position.x) < (size.x + other.size.x) / 2
                && System.Math.Abs(transform.position.y - other.transform.position.y) < (size.y + other.size.y) / 2;
        }

        internal bool Meets(Vector2 center, float radius)
        {
            float dx = System.Math.Max(System.Math.Abs(center.x - transform.position.x) - size.x / 2, 0);
            float dy = System.Math.Max(System.Math.Abs(center.y - transform.position.y) - size.y / 2, 0);
            return dx * dx + dy * dy <= radius * radius;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity; //mass 1, no gravity, no drag

        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
    }

    public class Collision2D
    {
        public GameObject gameObject; //the other object
    }

    public static class Physics2D
    {
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static Collider2D[] OverlapCircleAll(Vector2 center, float radius)
        {
            return Boxes(Engine.objects).Where(b => b.Meets(center, radius)).ToArray();
        }

        static List<BoxCollider2D> Boxes(List<GameObject> objects)
        {
            return objects.Where(g => g.activeInHierarchy && !Engine.destroyed.Contains(g))
                .Select(g => g.GetComponent<BoxCollider2D>()).Where(b => b != null).ToList();
        }

        // Runs after the Updates of each frame: bodies move, then contacts begin and end.
        internal static void Step(List<GameObject> live)
        {
            foreach (Rigidbody2D body in live.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null)){
                body.transform.Translate(body.velocity * Time.deltaTime);
            }
            List<BoxCollider2D> boxes = Boxes(live);
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++){
                for (int j = i + 1; j < boxes.Count; j++){
                    if (boxes[i].Overlaps(boxes[j])){
                        now.Add((boxes[i], boxes[j]));
                    }
                }
            }
            foreach ((BoxCollider2D, BoxCollider2D) pair in now.Except(touching).ToList()){
                Send("OnCollisionEnter2D", pair);
            }
            foreach ((BoxCollider2D, BoxCollider2D) pair in touching.Except(now).ToList()){
                Send("OnCollisionExit2D", pair);
            }
            touching = now;
        }

        /// <summary>
        /// Every overlapping pair of boxes gets the messages, even with no Rigidbody2D on either.
        /// Unity sends collision messages only when at least one of the two has a Rigidbody2D.
        /// </summary>
        static void Send(string method, (BoxCollider2D a, BoxCollider2D b) pair)
        {
            pair.a.gameObject.SendMessage(method, new Collision2D { gameObject = pair.b.gameObject });
            pair.b.gameObject.SendMessage(method, new Collision2D { gameObject = pair.a.gameObject });
        }
    }
}
