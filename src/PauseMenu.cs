using UnityEngine;
using UnityEngine.InputSystem;

//pauses the game with escape, every script checks isPaused before moving
public class PauseMenu : MonoBehaviour
{
    public static bool isPaused = false;
    //kept between scenes, flipped by the main menu's resolution button
    public static int fullscreen = 0;

    // Update is called once per frame
    void Update()
    {
        if (Keyboard.current[Key.Escape].wasPressedThisFrame)
        {
            isPaused = !isPaused;
        }
    }
}
