using UnityEngine;

public class GrenadeManager : MonoBehaviour
{
    public GameObject player;
    public GameObject grenade_prefab; //set in inspector
    public bool throwable;

    // Start is called before the first frame update
    void Start()
    {
        throwable = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey("space") && throwable){
            CreateAndThrow();
        }
    }

    void CreateAndThrow(){
        // Spawns at the player's position; unlike the boomerang, nothing else is passed to the
        // grenade.
        Vector2 pos = new Vector2(player.transform.position.x, player.transform.position.y);
        GameObject grenade = Instantiate(grenade_prefab, pos, Quaternion.identity);
        grenade.GetComponent<GrenadeBehavior>().manager = this.gameObject;
        // Stays false until the grenade calls Knockback, limiting it to one grenade in flight.
        throwable = false;
    }
}
