/*
 * Shop item that picks a random item index from 1 to 5 at start, then shows that item's sprite and
 * its price from static1.Costs. It sells the item when a player in its trigger presses to buy. For
 * "Player" the press comes from open(); for "Player2", open2() reads the down arrow every frame.
 * Each press sets a counter that Update lowers by one per frame, giving a ten-frame window. Items
 * 1 to 3 are one-time weapons, 4 is a potion that can be bought again, and 5 raises max health and
 * its own price. All purchases spend the shared static1.coins.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

public class buy_thing : MonoBehaviour
{
    public int Cost;
    int item;
    int buying = 0;
    int buying2 = 0;
    float move = 0f;
    private SpriteRenderer spriteRenderer;
    public Sprite[] spriteArray;
    public TextMeshProUGUI CostText;
    float floating_time = 0f;
    float delay = 0f;
    void Start()
    {
        spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
        // Random.Range on ints leaves out the upper bound, so item is 1 to 5 and spriteArray index
        // 0 is never shown.
        item = Random.Range(1, 6);
        Cost = static1.Costs[item];
        CostText.text = Cost.ToString();
        spriteRenderer.sprite = spriteArray[item];
    }

    // Update is called once per frame
    void Update()
    {
        delay -= Time.deltaTime;
        buying--;
        buying2--;
        open2();
        // Potion and health items can stay after purchase and health changes price, so the price
        // and label are refreshed every frame.
        if(item > 3) {
            Cost = static1.Costs[item];
            CostText.text = Cost.ToString();
        }
    }

    public void open()
    {
        buying = 10;
    }

    public void open2()
    {
        if (Keyboard.current[Key.DownArrow].isPressed) {
            buying2 = 10;
        }
    }

    public void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("Player2")) {
            floating_time += Time.deltaTime;
            // floating_time is never reset, so after the first 0.02 s the item bobs on every stay
            // callback with a sine offset.
            if (floating_time > 0.02f) {
                transform.position = new Vector2(transform.position.x, transform.position.y + 0.005f * Mathf.Sin(move));
                move += 0.05f;
            }
        }
        if (item <= 3) {
            // Each player's ownership is read from its own static array, weapons1 or weapons2. If
            // the weapon is already owned, nothing is sold.
            if (collision.gameObject.CompareTag("Player") && buying > 0 && static1.coins >= Cost && static1.weapons1[item] == 0) {


                player_movement player_Movement = collision.GetComponent<player_movement>();
                static1.coins -= Cost;
                player_Movement.weapons[item] = 1;
                CostText.text = "";
                Destroy(this.gameObject);
                FindObjectOfType<AudioManager>().Play("buy");
            }
            if (collision.gameObject.CompareTag("Player2") && buying2 > 0 && static1.coins >= Cost && static2.weapons2[item] == 0)
            {

                player_movement player_Movement = collision.GetComponent<player_movement>();
                static1.coins -= Cost;
                player_Movement.weapons[item] = 1;
                CostText.text = "";
                Destroy(this.gameObject);
                FindObjectOfType<AudioManager>().Play("buy");
            }
        }
        if (item == 4)
        {
            if ((collision.gameObject.CompareTag("Player") && buying > 0)|| (collision.gameObject.CompareTag("Player2") && buying2 > 0))
            {
                // delay keeps a held button from buying more than one potion every 0.5 s.
                if (static1.coins >= Cost && delay < 0)
                {
                    static1.coins -= Cost;
                    static1.potions++;
                    
                    delay = 0.5f;
                    FindObjectOfType<AudioManager>().Play("buy");
                }
            }
        }

        if (item == 5)
        {
            if (collision.gameObject.CompareTag("Player") && buying > 0 && static1.coins >= Cost && delay < 0)
            {
                static1.healthmax++;
                static1.coins -= Cost;
                // Each max-health purchase raises the shared price by 5, so a price of 10 becomes
                // 15. Update then copies it into Cost and the label.
                static1.Costs[item] += 5;
                Cost = static1.Costs[item];
                delay = 0.5f;

                player_hurt p = collision.GetComponent<player_hurt>();
                p.health = p.health + 1;
                p.maxhealth = p.maxhealth + 1;
                FindObjectOfType<AudioManager>().Play("buy");
            }
            if (collision.gameObject.CompareTag("Player2") && buying2 > 0 && static1.coins >= Cost && delay < 0)
            {
                // Player2's max health is kept in static2.healthmax2, apart from
                // static1.healthmax.
                static2.healthmax2++;
                static1.coins -= Cost;
                static1.Costs[item] += 5;
                Cost = static1.Costs[item];
                delay = 0.5f;

                player_hurt p = collision.GetComponent<player_hurt>();
                p.health = p.health + 1;
                p.maxhealth = p.maxhealth + 1;
               
                FindObjectOfType<AudioManager>().Play("buy");
            }
        }
    }

}
