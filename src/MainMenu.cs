/*
 * Menu button handlers: load the game scene, or log and quit the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void Play(){
        SceneManager.LoadScene("Game");
    }

    public void Quit(){
        Debug.Log("Quit");
        Application.Quit();
    }
}
