/*
 * Lets number keys choose which weapon manager object is active: the chosen one is turned on and
 * the rest off. Once the game is lost, all are turned off.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponSwitch : MonoBehaviour
{
    public static bool lost;
    int selected_weapon;
    /// <summary>
    /// The order in which Start adds entries sets the key mapping: 1 is the boomerang manager, 2
    /// the grenade manager.
    /// </summary>
    List<GameObject> weapons = new List<GameObject>();
    public GameObject boomerang_manager;
    public GameObject grenade_manager;

    // Start is called before the first frame update
    void Start()
    {
        weapons.Add(boomerang_manager);
        weapons.Add(grenade_manager);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey("1")){
            selected_weapon = 0;
            SelectWeapon();
        }
        if (Input.GetKey("2")){
            selected_weapon = 1;
            SelectWeapon();
        }
        if (Input.GetKey("3")){
            // Index 2 matches no list entry, so pressing 3 deactivates both weapons.
            selected_weapon = 2;
            SelectWeapon();
        }

        // This runs after the key checks, so a selection made in the same frame is switched off
        // again.
        if (lost){
            DisableAll();
        }
    }

    void SelectWeapon(){
        int index = 0;
        foreach (GameObject g in weapons){
            if (index == selected_weapon){
                g.SetActive(true);
            } else {
                g.SetActive(false);
            }
            index += 1;
        }
    }

    void DisableAll(){
        foreach (GameObject g in weapons){
            g.SetActive(false);
        }
    }
}
