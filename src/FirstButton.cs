using UnityEngine;
using UnityEngine.EventSystems;

//for menu clicks with mouse and with inputs
//call from main menu start function
public class FirstButton : MonoBehaviour
{
    public GameObject PlayButton;
    // Start is called before the first frame update
    void Start()
    {
        // Preselects a button so a controller or keyboard can navigate the menu without a mouse.
        EventSystem.current.SetSelectedGameObject(PlayButton);
    }
}
