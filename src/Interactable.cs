/*
 * Chest that adds 20 coins to the shared static1.coins when a player stands in its trigger and
 * presses to open it. For the "Player" tag, open() starts a short window that Update lowers by one
 * each frame. For "Player2", the down arrow is read directly. The opened flag keeps the chest from
 * paying twice before Destroy removes it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

public class Interactable : MonoBehaviour
{
    coin_collect money;
    public GameObject Player;
    int down_held = 0;
    int opened = 0;
    void Start()
    {
        money = Player.GetComponent<coin_collect>();

    }

    // Update is called once per frame
    void Update()
    {
        down_held--;
    }

    public void open() {
        // The press stays valid for ten Update frames, so a later OnTriggerStay2D call can still
        // see it.
        down_held = 10;
    }
    
    public void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player")) {
            Debug.Log("Player now in range");
            if (down_held > 0 && opened == 0) {
                Debug.Log("Chest is now open");
                static1.coins += 20;
                opened = 1;
                Destroy(this.gameObject);
                FindObjectOfType<AudioManager>().Play("Chest");
            }
        }
        if (collision.gameObject.CompareTag("Player2"))
        {
            Debug.Log("Player2 now in range");
            if (Keyboard.current[Key.DownArrow].isPressed && opened == 0) {
                Debug.Log("Chest is now open");
                static1.coins += 20;
                opened = 1;
                Destroy(this.gameObject);
                FindObjectOfType<AudioManager>().Play("Chest");
            }
        }
    }

}
