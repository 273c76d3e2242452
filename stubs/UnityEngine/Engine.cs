// Stand-in for the Unity engine: objects, components, frames, prefab copies and scene loading,
// just what the game's scripts and the example call. It is not Unity.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        public static string scene;
        internal static string next_scene;
        public static bool quit;
        public static System.Action<string> build; //builds a scene by name, set by the example

        public static void Load(string name)
        {
            objects.Clear();
            destroyed.Clear();
            Physics2D.touching.Clear();
            scene = name;
            next_scene = null;
            quit = false;
            build(name);
        }

        // events: the example's button clicks, given after the scripts' Updates, as an event system would.
        public static void Frame(System.Action events = null)
        {
            // Objects made during this frame begin on the next one.
            List<GameObject> live = objects.ToList();
            foreach (MonoBehaviour script in Scripts(live)){
                if (!script.started){
                    script.started = true;
                    Call(script, "Start");
                }
            }
            foreach (MonoBehaviour script in Scripts(live)){
                if (script.started){
                    Call(script, "Update");
                }
            }
            events?.Invoke();
            Physics2D.Step(live);
            foreach (GameObject g in destroyed){
                objects.Remove(g);
                g.transform.parent?.children.Remove(g.transform);
            }
            destroyed.Clear();
            if (next_scene != null){
                Load(next_scene);
            }
        }

        static IEnumerable<MonoBehaviour> Scripts(List<GameObject> live)
        {
            return live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>());
        }

        internal static void Call(Component target, string method, object argument = null)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            target.GetType().GetMethod(method, flags)?.Invoke(target, argument == null ? null : new[] { argument });
        }
    }

    public class Object
    {
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            // The copy keeps the original's name, where Unity adds "(Clone)". It takes only the
            // components, not the children, and is active even when the original is not, unlike
            // Unity.
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.parent = parent;
            foreach (Component c in original.components){
                copy.Add(c.Copy());
            }
            return copy;
        }

        // Takes the object out at the end of the frame.
        public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Transform is not in the component list, so GetComponent&lt;Transform&gt;() gives null
        /// here, unlike Unity.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            // Awake runs at once even on an inactive object, where Unity waits until the object is
            // activated.
            Engine.Call(component, "Awake");
            return component;
        }

        public void SendMessage(string method, object value)
        {
            foreach (Component c in components.ToList()){
                Engine.Call(c, method, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        Transform parent_transform;
        internal List<Transform> children = new List<Transform>();

        // Only records the hierarchy: positions stay world positions.
        public Transform parent
        {
            get => parent_transform;
            // The new parent gains the child, but the old parent's list keeps it, unlike Unity,
            // which moves the child.
            set { parent_transform = value; value?.children.Add(this); }
        }

        public void Translate(Vector3 step) => position = position + step;

        public Transform GetChild(int index) => children[index];
    }
}
