using UnityEngine;

public class Enemy : MonoBehaviour
{
    int hp;
    public float speed;
    
    public int score;

    // Start is called before the first frame update
    void Start()
    {
        hp = 1;
        score = 50;
    }

    // Update is called once per frame
    void Update()
    {
        // Death is checked on the next frame, so score bonuses added in the same collision still
        // count.
        if (hp <= 0){
            Die();
        }

        Move();
    }

    void Move(){
        // Rotation is reset each frame so physics pushes cannot turn the downward path.
        transform.rotation = Quaternion.identity;
        transform.Translate(new Vector3(0, -speed * Time.deltaTime, 0));
    }

    public void TakeDamage(int dmg){
        hp -= dmg;
    }

    void Die(){
        Destroy(gameObject);
        ScoreManager.instance.IncrementScore(score);
    }
}
