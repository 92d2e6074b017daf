/*
 * Plays a scripted scene that takes the player's swords. For the first 5 + drama seconds the
 * player is held in place with no weapon selected and no jumping. Starting one second in, plus
 * drama, each second takes one weapon slot from 1 to 3, and each slot the player owned spawns a
 * swords object that flies toward the magnet. At two seconds the door is pushed sideways once, by
 * its x scale times 1.19, with a cannon sound.
 */
using UnityEngine;

public class magnet : MonoBehaviour
{
    public GameObject Sword_Prefab;
    public GameObject Player;
    player_movement movement_script;
    int sword = 1;
    public float timer;
    public Vector2 Player_position;
    float slam = 1.19f;
    public float drama;
    public bool funnydidlaugh;
    public GameObject Door;
    // Start is called before the first frame update
    void Start()
    {
        movement_script = Player.GetComponent<player_movement>();
        Player_position = new Vector2(Player.transform.position.x, Player.transform.position.y);
    }

    // Update is called once per frame
    void Update()
    {
        if (PauseMenu.isPaused == false)
        {
            timer += Time.deltaTime;
            if (timer < 5 + drama)
            {
                Player.transform.position = Player_position;
                movement_script.weapon_selected = 0;
                movement_script.can_jump = -1;
            }
            // sword is both the slot index and the time threshold: slot 1 at 1 s, slot 2 at 2 s,
            // slot 3 at 3 s, and reaching 4 stops it.
            if (timer - drama > sword && sword != 4)
            {
                EvilLaugh();
                if (movement_script.weapons[sword] == 1)
                {
                    movement_script.weapons[sword] = 0;
                    summon_sword();
                }
                sword++;
            }
            if (timer > 2 && slam != 0)
            {
                Door.transform.position = new Vector2(Door.transform.position.x + Door.transform.localScale.x * slam, Door.transform.position.y);
                slam = 0f;
                FindObjectOfType<AudioManager>().Play("CannonShoot");
            }
        }
        
    }
    void EvilLaugh()
    {
        // funnydidlaugh keeps the laugh to a single play.
        if(timer < 5 + drama && funnydidlaugh == false)
        {
            FindObjectOfType<AudioManager>().Play("EvilLaugh");
            funnydidlaugh = true;
        }
    }
    public void summon_sword()
    {
        // Random.Range(1, 6) gives 1 to 5, so the offset is -0.15 to 0.25.
        float sword_x = 0.1f * (Random.Range(1,6) - 2.5f);

        GameObject newSword = Instantiate(Sword_Prefab);

        swords swordScript = newSword.GetComponent<swords>();

        newSword.transform.position = new Vector2(Player.transform.position.x + sword_x, Player.transform.position.y + 0.1f);
        // These are absolute targets here; swords.Start subtracts its own position to turn them
        // into the offset it flies along. sword is read before the increment in Update, so it
        // holds the slot just taken.
        swordScript.magnet_x = transform.position.x - sword_x * 1.5f;
        swordScript.magnet_y = transform.position.y;
        swordScript.sword = sword;
    }
}
