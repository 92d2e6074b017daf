/*
 * Counts a timer down each frame and loads MainMenu when it runs out; Menu() loads it early once
 * the timer drops below 60.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditsBackToMenu : MonoBehaviour
{
    public float seconds = 66;
    void Update()
    {
        seconds -= Time.deltaTime;
        if (seconds < 0)
        {
            SceneManager.LoadScene("MainMenu");
        }
    }

    public void Menu()
    {
        if(seconds < 60){
            SceneManager.LoadScene("MainMenu");
        }
    }

}
