/*
 * Flying enemy that does nothing until enemy_agro first reports agro, then chases the tracked
 * player from then on. Once agro_always is set, it cycles four sprites every 0.1 s and turns from
 * 180 to 0 degrees in 20-degree steps. Each frame it also sets its velocity from the player's
 * position relative to it, unless enemy_damage.ouch marks it as hurt. Nothing runs while the game
 * is paused.
 */
using UnityEngine;

public class bat : MonoBehaviour
{
    // Start is called before the first frame update
    Rigidbody2D body;
    enemy_damage enemy_script;
    enemy_agro enemy_angry;
    int agro_always = 0;
    float up;
    float side;

    int bat_frame = 0;
    float bat_time = 0;
    float bat_time_2 = 0;
    private SpriteRenderer spriteRenderer;
    public Sprite[] spriteArray;
    float rotation = 180;

    void Start()
    {
        spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
        body = GetComponent<Rigidbody2D>();
        enemy_script = GetComponent<enemy_damage>();
        enemy_angry = GetComponent<enemy_agro>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!PauseMenu.isPaused)
        {

            if (agro_always == 1)
            {
                bat_time += Time.deltaTime;
                bat_time_2 += Time.deltaTime;
                if (bat_time > 0.1f)
                {
                    // The pre-increment with modulo cycles through indices 1, 2, 3, 0 and so on,
                    // so spriteArray needs at least four entries.
                    spriteRenderer.sprite = spriteArray[(++bat_frame) % 4];
                    bat_time = 0f;
                }
            }

            if (enemy_angry.agro == 1 || agro_always == 1)
            {
                if (enemy_script.ouch == 0)
                {
                    if (rotation != 0 && bat_time_2 > 0.1f)
                    {
                        rotation -= 20;
                        transform.localRotation = Quaternion.Euler(0, 0, rotation);
                        bat_time_2 = 0;
                    }
                    agro_always = 1;

                    if (enemy_angry.Player.transform.position.x - transform.position.x > 0)
                    {
                        side = 0.1f;
                    }
                    else
                    {
                        side = -0.1f;
                    }
                    // If the bat is within one unit sideways and the player is more than 0.4 below
                    // it, the bat dives. Otherwise it climbs while the player is higher than 2
                    // below it, and holds its height if the player is lower. Velocity comes out as
                    // ±0.6 sideways and -1.2, 0.6 or 0 upward.
                    if (enemy_angry.Player.transform.position.x - transform.position.x > -1 && enemy_angry.Player.transform.position.x - transform.position.x < 1 && enemy_angry.Player.transform.position.y - transform.position.y < -0.4)
                    {
                        up = -0.2f;
                    }
                    else if (enemy_angry.Player.transform.position.y - transform.position.y > -2)
                    {
                        up = 0.1f;
                    }
                    else
                    {
                        up = 0f;
                    }

                    body.velocity = new Vector2(side * 6, up * 6);
                }
            }
        }
    }
}
