/*
 * Flies a thrown boomerang along an ellipse centred on the thrower's x position, scores and
 * damages enemies it hits, and frees its manager to throw again when it reaches the return area.
 * The manager calls Throw right after instantiating, before Start runs, so Throw sets the starting
 * angle and centre while Start sets only tuning values. Each frame Move advances the angle and
 * DecrementTimer counts down the half-second grace period.
 */
using UnityEngine;

public class BoomerangMovement : MonoBehaviour
{
    public float timer;
    float return_timer;         //prevents immediate death

    public float speed;
    public float range;
    public float radius; //orbit

    public int damage;
    public int collisions;      // for score multiplication purposes

    Vector2 player_position;

    public GameObject player;
    public GameObject manager; //BoomerangManager

    public bool returnable;

    // Start is called before the first frame update
    void Start()
    {
        speed = 3.0f;
        range = 4.0f;
        radius = 3.0f;

        damage = 1;
        collisions = 0;

        returnable = false;
        return_timer = 0.5f;
    }

    // Update is called once per frame
    void Update()
    {
        Move();
        DecrementTimer();
    }

    void Move(){
        float x = Mathf.Cos(timer) * radius;
        float y = Mathf.Sin(timer) * range;

        transform.position = new Vector2(x + player_position.x, y);
        timer += Time.deltaTime * speed;
    }

    public void Throw(Vector2 player_position){
        this.player_position = player_position;
        // At -1.7 radians sin is near -1 and cos near -0.13, so with range 4 the flight starts
        // about 4 units below y = 0, near the bottom of the ellipse.
        timer = -1.7f;              //starts in the middle
        returnable = false;
        return_timer = 0.5f;
    }

    void DecrementTimer()
    {
        return_timer -= Time.deltaTime;
        if (return_timer <= 0){
            returnable = true;
        }
    }

    void OnCollisionEnter2D(Collision2D collision){
        switch(collision.gameObject.tag){
            case "Enemy":
                collisions += 1;
                // The hit count is raised first, so the bonus doubles per hit: 100 for the first
                // enemy, 200 for the second, then 400. It is paid out when the enemy dies.
                collision.gameObject.GetComponent<Enemy>().score += 50 * (int)System.Math.Pow(2, collisions);
                collision.gameObject.GetComponent<Enemy>().TakeDamage(damage);
                break;

            case "ReturnArea":
                if (returnable){
                    manager.GetComponent<BoomerangManager>().throwable = true;
                    Destroy(gameObject);
                }
                break;
        }
    }
}
