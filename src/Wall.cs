/*
 * Drains one HP per second for each enemy touching the wall, counting enemies up on contact enter
 * and down on exit.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
    int collisions;
    
    // Update is called once per frame
    void Update()
    {
        HPManager.instance.LoseHP(collisions * Time.deltaTime);
    }

    void OnCollisionEnter2D(Collision2D coll){
        if (coll.gameObject.tag == "Enemy"){
            collisions += 1;
        }
    }
    void OnCollisionExit2D(Collision2D coll){
        if (coll.gameObject.tag == "Enemy"){
            collisions -= 1;
        }
    }
}
