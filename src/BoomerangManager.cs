using UnityEngine;

public class BoomerangManager : MonoBehaviour
{
    public GameObject player;
    public GameObject boomerang_prefab; //set in inspector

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
        // Spawns at this manager's x but the player's height, so the orbit starts level with the
        // player.
        Vector2 pos = new Vector2(transform.position.x, player.transform.position.y);
        GameObject boomerang = Instantiate(boomerang_prefab, pos, Quaternion.identity);
        boomerang.GetComponent<BoomerangMovement>().Throw(player.transform.position);
        boomerang.GetComponent<BoomerangMovement>().manager = this.gameObject;
        // Cleared until the boomerang reaches the return area, so holding space throws only one at
        // a time.
        throwable = false;
    }
}
