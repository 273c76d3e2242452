/*
 * Clears both static lost flags, which outlive scene loads, before returning to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LosePopup : MonoBehaviour
{
    public void Back(){
        WeaponSwitch.lost = false;
        EnemyManager.lost = false;
        SceneManager.LoadScene("Menu");
    }
}
