/*
 * Spawns enemies at the top of the screen while the game is not lost. Every ten seconds the
 * difficulty multiplier rises by 0.1, capped at 2. New enemies move at the base speed times the
 * multiplier, and each spawn gap is the interval times (2.3 minus the multiplier).
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public static bool lost;
    public GameObject enemy_prefab; //set in inspector
    public float enemy_speed;
    float spawn_timer, interval;
    public int left_edge, right_edge;

    public float difficulty_multiplier;
    public float difficulty_timer;
    public float difficulty_interval;
    // Start is called before the first frame update
    void Start()
    {
        enemy_speed = 1.0f;
        interval = 1.5f;
        spawn_timer = interval;

        difficulty_multiplier = 1.0f;
        difficulty_interval = 10.0f; //every x seconds
        difficulty_timer = difficulty_interval;

        left_edge = -5;
        right_edge = 5;
    }

    // Update is called once per frame
    void Update()
    {
        if (!lost){
            DecrementTimer();
        }
    }

    void CreateEnemy(){
        Vector2 pos = new Vector2(GetRandomNumber(), 5.5f);
        GameObject enemy = Instantiate(enemy_prefab, pos, Quaternion.identity, transform);
        enemy.GetComponent<Enemy>().speed = enemy_speed * difficulty_multiplier;
    }

    int GetRandomNumber(){
        System.Random rnd = new System.Random();
        // Next excludes its upper bound, so spawn x is an integer from -5 to 4.
        return rnd.Next(left_edge, right_edge);
    }

    void DecrementTimer(){
        spawn_timer -= Time.deltaTime;
		if (spawn_timer < 0) {
            CreateEnemy();
			// At multiplier 1 the gap is 1.5 × 1.3 = 1.95 s; at the cap of 2 it is 1.5 × 0.3 =
			// 0.45 s.
			spawn_timer = interval * (2.3f - difficulty_multiplier);
		}

        difficulty_timer -= Time.deltaTime;
        if (difficulty_timer <= 0){
            difficulty_multiplier += 0.1f;
            if (difficulty_multiplier > 2){
                difficulty_multiplier = 2;
            }
            difficulty_timer = difficulty_interval;
            Debug.Log("difficulty mult: " + difficulty_multiplier);
        }
    }
}
