/*
 * Handles the main menu buttons: each scene button loads a scene by name, StartButton gives Extra
 * focus so a controller starts with a selection, and ChangeResolution toggles fullscreen at a
 * fixed 1920x1080.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//functions for all buttons available to use in main menu
public class MainMenu : MonoBehaviour
{
    public Button Extra;
    //start button but when using controller select automatically
    public void StartButton()
    {
        // With no Extra assigned this does nothing.
        if (Extra != null)
        {
            Extra.Select();
        }
    }




    public void PlayGame()
    {
        SceneManager.LoadScene("level 1");
    }

    public void Options()
    {
        SceneManager.LoadScene("Credits");
    }

    public void HowToPlay()
    {
        SceneManager.LoadScene("HowToPlay");
    }


    public void BacktoMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
    public void ChangeResolution()
    {
        // PauseMenu.fullscreen records the mode, where 0 means windowed, so this branch switches
        // to fullscreen.
        if(PauseMenu.fullscreen == 0)
        {
            PauseMenu.fullscreen = 1;
            Screen.SetResolution(1920, 1080, true);
        }
        else
        {
            PauseMenu.fullscreen = 0;
            Screen.SetResolution(1920, 1080, false);
        }
    }
    public void QuitGame()
    {
        Application.Quit();
    }
}
