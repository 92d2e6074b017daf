using UnityEngine;
using TMPro;

/// <summary>
/// Static fields outlive scene loads, so progress carries from level to level; the instance part
/// sits on player 1.
/// </summary>
public class static1 : MonoBehaviour
{
    //persistant variables between every level, hold information about the player when scene is lost, static variables do not get removed
    //saves coins, 
    public static int coins = 0;
    public static int[] weapons1 = new int[] { 1, 0, 0, 0 };
    public static int[] Costs = new int[] { 0, 50, 100, 75, 20, 50};
    public static int potions = 0;

    public int potioncooldown;
    public static float healthmax = 10;

    //references
    coin_collect coin_script;
    player_movement P1;
    player_hurt hurt_script;
    public TextMeshProUGUI PotionText;
    // Start is called before the first frame update
    void Start()
    {
        coin_script = GetComponent<coin_collect>();
        P1 = GetComponent<player_movement>();
        hurt_script = GetComponent<player_hurt>();


        //to ask whats happening load infro
        coin_script.coins = coins;
        // The player and the static point at the same array, so weapons unlocked in the level are
        // kept.
        P1.weapons = weapons1;
        hurt_script.maxhealth = healthmax;
    }

    // Update is called once per frame
    void Update()
    {
        //update save for new information
        coin_script.coins = coins;
        weapons1 = P1.weapons;
        hurt_script.maxhealth = healthmax;
        PotionText.text = potions.ToString();
        // Counts frames, so the 300-frame potion cooldown depends on frame rate.
        potioncooldown -= 1;

    }
    //code run when potion button pressed, to see what it does look at input settings for button script
    public void UsePotion()
    {
        // A potion is not used when health is already full or no potions are left.
        if(potioncooldown < 0 && hurt_script.health != healthmax && potions > 0)
        {
            potions--;
            hurt_script.health = healthmax;
            potioncooldown = 300;
            FindObjectOfType<AudioManager>().Play("Potion");
        }
    }
}
