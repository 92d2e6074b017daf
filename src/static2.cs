using UnityEngine;
using UnityEngine.InputSystem;

//same as player 1 static variables for player 2, but no coins to save
public class static2 : MonoBehaviour
{
    //save
    public static int[] weapons2 = new int[] { 1, 0, 0, 0 };
    /// <summary>
    /// Read back from player_hurt each frame, so max health changes persist like player 1's
    /// weapons.
    /// </summary>
    public static float healthmax2 = 10;
    player_movement P2;
    player_hurt hurt_script;
    // Start is called before the first frame update
    void Start()
    {
        P2 = GetComponent<player_movement>();
        hurt_script = GetComponent<player_hurt>();

        //to ask
        P2.weapons = weapons2;
        hurt_script.maxhealth = healthmax2; 
    }

    // Update is called once per frame
    void Update()
    {
        weapons2 = P2.weapons;
        healthmax2 = hurt_script.maxhealth;
        UsePotion();
    }

    //using inputs, if on player 2 and pressed the key
    private void UsePotion()
    {
        // Player 2 shares player 1's potion stock but has no cooldown, and dead players cannot
        // drink.
        if (static1.potions > 0 && Keyboard.current[Key.RightCtrl].wasPressedThisFrame && hurt_script.health != hurt_script.maxhealth && hurt_script.health > 0)
        {
            static1.potions--;
            hurt_script.health = healthmax2;
            FindObjectOfType<AudioManager>().Play("Potion");


        }
    }
}
