/*
 * Keeps the running score in one shared instance, set in Awake, and refreshes its text on every
 * increment.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance;
    public int score = 0;
    public Text score_text; //set in inspector

    public void Awake(){
        instance = this;
    }
    public void IncrementScore(int amount){
        score += amount;
        score_text.text = "Score: " + score;
    }
}
