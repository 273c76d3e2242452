/*
 * Holds the player's health in one shared instance and updates the on-screen text on each loss. At
 * zero it stops spawning and weapons through their static lost flags and shows the popup with the
 * final score.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class HPManager : MonoBehaviour
{
    public static HPManager instance;
    public GameObject lose_popup; //set in inspector
    public Text hp_text; //set in inspector
    public float hp;

    public void Awake(){
        instance = this;

        hp = 100f;
    }

    public void LoseHP(float amount){
        hp -= amount;
        hp_text.text = "HP: " + ((int)hp).ToString();

        if (hp <= 0){
            Lose();
        }
    }

    public void Lose(){
        EnemyManager.lost = true;
        WeaponSwitch.lost = true;
        lose_popup.SetActive(true);
        TextMeshProUGUI score_text_pro = lose_popup.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        score_text_pro.SetText(string.Format("You Lose!\nYour score: {0}", ScoreManager.instance.score), true);
    }
}
