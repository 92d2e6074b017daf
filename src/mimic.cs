/*
 * Chest-like enemy that stays dormant until the tracked player comes within one unit sideways,
 * then stays active from then on. While active, aggressive and not hurt, it hops toward the player
 * every two seconds. Each hop's impulse is 1.5 times the x distance sideways and 2 upward. It
 * shows spriteArray[1] while leaping and faces the player by flipping its x scale. Touching ground
 * brings back spriteArray[0] once the ten-frame sprite delay has passed.
 */
using UnityEngine;

public class mimic : MonoBehaviour
{
    public bool chasingPlayer = false;
    private Coroutine slimeUpdate = null;
    private Rigidbody2D body;
    public float agroSpeed = 1f;
    public float jumpSpeed = 1f;
    private float time_since_jump = 2f;
    int max_jump = 2;
    public float jump;
    float distance;
    int active = 0;
    enemy_damage enemy_script;
    enemy_agro enemy_angry;
    private SpriteRenderer spriteRenderer;
    public Sprite[] spriteArray;

    private int sprite_change_delay = 0;

    void Start()
    {
        spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
        body = GetComponent<Rigidbody2D>();
        enemy_script = GetComponent<enemy_damage>();
        enemy_angry = GetComponent<enemy_agro>();
    }

    void Update()
    {
        sprite_change_delay--;
        if (enemy_angry.Player.transform.position.x - transform.position.x <= 1 && enemy_angry.Player.transform.position.x - transform.position.x >= -1)
        {
            active = 1;
        }

        

        if (enemy_angry.agro == 0)
        {
            // Holding the timer at 2 makes the first hop happen at once when agro returns.
            time_since_jump = 2f;
        }
        if (enemy_angry.agro == 1 && enemy_script.ouch == 0 && active == 1)
        {
            if (time_since_jump >= 2f)
            {
                
                jump = max_jump;
                distance = enemy_angry.Player.transform.position.x-transform.position.x;
                time_since_jump = 0f;
                spriteRenderer.sprite = spriteArray[1];
                sprite_change_delay = 10;
                // For example, a player 3 units to the left gives an impulse of (-4.5, 2).
                body.AddForce(new Vector2(distance*1.5f, jump), ForceMode2D.Impulse);
                
            }
            time_since_jump+=Time.deltaTime;
            if (enemy_angry.Player.transform.position.x - transform.position.x > 0)
            {
                transform.localScale = new Vector2(-1, transform.localScale.y);
            }
            else
            {
                transform.localScale = new Vector2(1, transform.localScale.y);
            }
         }
        
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "ground" && active == 1 && sprite_change_delay < 0)
        {
            spriteRenderer.sprite = spriteArray[0];

        }
    }
}
