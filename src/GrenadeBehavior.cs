using UnityEngine;

public class GrenadeBehavior : MonoBehaviour
{
    float radius, range, speed;
    
    float dist_traveled;
    int push_force;
    public GameObject manager;
    // Start is called before the first frame update
    void Start()
    {
        radius = 4.0f;
        range = 4.0f;
        speed = 3.5f;

        push_force = 100;
    }

    // Update is called once per frame
    void Update()
    {
        Move();
        CheckDistance();
    }

    void Move(){
        transform.Translate(new Vector2(0, speed * Time.deltaTime));
    }

    void CheckDistance(){
        
        // Distance is tracked by the same step as Move, so it explodes 4 units ahead, about 1.14s
        // after the throw.
        dist_traveled += speed * Time.deltaTime;

        if (dist_traveled >= range){
            Knockback();
        }
    }

    void Knockback(){
        Collider2D[] Enemies = Physics2D.OverlapCircleAll(transform.position, radius);

        foreach(Collider2D e in Enemies){
            Rigidbody2D erb = e.GetComponent<Rigidbody2D>();
            if (erb != null){
                // Pushes the enemy straight away from the grenade with push_force, whatever the distance.
                erb.AddForce((e.transform.position - transform.position).normalized * push_force);
            }
        }
        // Must run before Destroy while the manager reference is still used here.
        manager.GetComponent<GrenadeManager>().throwable = true;
        Destroy(gameObject);
    }
}
