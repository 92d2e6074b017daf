/*
 * Brings a dead player back next to the living partner. When a player's health reaches 0, a
 * 10-second countdown starts, and about 0.1 seconds before it ends this object is moved half a
 * unit beside the partner as a placement probe. While ground overlaps the probe, OnTriggerStay2D
 * clears can_spawn. Once the countdown is below 0, Respawn moves the player onto the probe with 1
 * health if can_spawn is still 2, or otherwise swings the probe to the partner's other side.
 */
using UnityEngine;
using TMPro;

public class respawn : MonoBehaviour
{
    public GameObject Player;
    private player_hurt player1_dead;
    public GameObject Player2;
    private player_hurt player2_dead;
    float distance;
    float respawning_1;
    float respawning_2;
    int trying_respawn_1;
    int trying_respawn_2;
    int can_spawn;
    // Start is called before the first frame update
    void Start()
    {
        player1_dead = Player.GetComponent<player_hurt>();
        player2_dead = Player2.GetComponent<player_hurt>();
    }

    // Update is called once per frame
    void Update()
    {


        //if dead, reset cooldown (10 seconds), unless a respawn is already being tried
        if(player1_dead.health <= 0 && respawning_1 <= 0 && trying_respawn_1 == 0)
        {
            // The timer keeps falling below 0 after a countdown, so the <= 0 test lets a new death
            // start a fresh one; trying_respawn_1 blocks a restart while a placement is pending.
            respawning_1 = 10;
            FindObjectOfType<AudioManager>().Play("Death");
        }
        if (player2_dead.health <= 0 && respawning_2 <= 0 && trying_respawn_2 == 0)
        {
            respawning_2 = 10;
            FindObjectOfType<AudioManager>().Play("Death");
        }


        respawning_1 -= Time.deltaTime;
        respawning_2 -= Time.deltaTime;



        //tp to place if cooldown is almost done

        if(respawning_1 < 0.1f && respawning_1 > 0 && trying_respawn_1 == 0)
        {
            // Placing the probe before the countdown ends gives OnTriggerStay2D time to report
            // ground there before Respawn acts once the timer is below 0.
            trying_respawn_1 = 1;
            distance = 0.5f;
            can_spawn = 2;
            transform.position = new Vector2(Player2.transform.position.x - distance, Player2.transform.position.y + 0.1f);
        }
        if (respawning_2 < 0.1f && respawning_2 > 0 && trying_respawn_2 == 0)
        {
            trying_respawn_2 = 1;
            distance = 0.5f;
            can_spawn = 2;
            transform.position = new Vector2(Player.transform.position.x - distance, Player.transform.position.y + 0.1f);
        }

        //spawn in when space inside the spawn is done
        Respawn();
    }

    public void Respawn()
    {
        if (respawning_1 < 0 && trying_respawn_1 == 1)
        {
            if(can_spawn == 2)
            {
                FindObjectOfType<AudioManager>().Play("Respawn");

                player1_dead.health = 1;
                Player.transform.position = new Vector2(transform.position.x, transform.position.y);
                trying_respawn_1 = 0;
                player1_dead.ouch = 1;
                // Starting time_since_ouch at -1 keeps ouch set for about two seconds, since
                // player_hurt clears it only after the count passes 1.
                player1_dead.time_since_ouch = -1;
            }
            else
            {
                // Resetting to 2 gives the new side its own check; a ground overlap there clears
                // it again.
                can_spawn = 2;
                // When blocked, the probe moves to the partner's other side and is checked there.
                distance = distance * -1;
                transform.position = new Vector2(Player2.transform.position.x - distance, Player2.transform.position.y + 0.1f);
            }
        }
        if (respawning_2 < 0 && trying_respawn_2 == 1)
        {
            if (can_spawn == 2)
            {
                FindObjectOfType<AudioManager>().Play("Respawn");

                player2_dead.health = 1;
                Player2.transform.position = new Vector2(transform.position.x, transform.position.y);
                trying_respawn_2 = 0;
                player2_dead.ouch = 1;
                player2_dead.time_since_ouch = -1;
            }
            else
            {
                can_spawn = 2;
                distance = distance * -1;
                transform.position = new Vector2(Player.transform.position.x - distance, Player.transform.position.y + 0.1f);
            }
        }

    }

    //if there is ground in trigger area dont spawn
    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("ground"))
        {
            can_spawn = 0;
        }
    }
}
