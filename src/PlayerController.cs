using UnityEngine;

public class PlayerController : MonoBehaviour
{
    float direction;
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        speed = 5.0f;
    }

    // Update is called once per frame
    void Update()
    {
        direction = 0;
        if (Input.GetKey("left")){
            direction = -1;
        }
        // Checked after left, so holding both keys moves right.
        if (Input.GetKey("right")){
            direction = 1;
        }

        Move();
    }

    void Move(){
        // Movement is frame-rate independent: 5 units per second.
        transform.Translate(new Vector2(direction * speed * Time.deltaTime, 0));
    }
}
