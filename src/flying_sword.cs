/*
 * A sword spawned by BossScript that spins in place while activated counts down, then flies at its
 * target player and is removed five seconds later. Start checks the chosen player's x; if that
 * player is at or left of -4.5, the sword switches to the other player, and the tint shows the
 * final choice. Contact with either player, not just the target, deals 3 damage with knockback and
 * stun.
 */
using UnityEngine;

public class flying_sword : MonoBehaviour
{
    /// <summary>
    /// 1 aims at Player and 2 aims at Player2; 0 turns off both the chase and the timed removal.
    /// </summary>
    public int player; 
    public float self_x = 0f;
    /// <summary>
    /// Seconds of spinning before the chase; at the default of -1 the sword chases from its first
    /// frame.
    /// </summary>
    public float activated = -1f;
    int rotation = 0;
    private int damage = 3;
    public Vector2 player_position = new Vector2(0, 0);
    public Vector2 direction = new Vector2(0, 0);
    public float amount = 0;
    public Rigidbody2D rb;
    public GameObject Player;
    public GameObject Player2;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // The swap is checked only once, so if both players are at or left of -4.5 the sword still
        // ends up on the other one.
        if (player == 1) 
        {
            if(Player.transform.position.x > -4.5f)
            {
                GetComponent<SpriteRenderer>().color = new Color(1f, 0.5f, 0.5f, 1f);
            }
            else
            {
                player = 2;
                GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 1f, 1f);
            }
        }
        else if(player == 2)
        {
            if (Player2.transform.position.x > -4.5f)
            {
                GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 1f, 1f);
            }
            else
            {
                player = 1;
                GetComponent<SpriteRenderer>().color = new Color(1f, 0.5f, 0.5f, 1f);
            }
        }
    }
    private void Update()
    {
        if (PauseMenu.isPaused == false)
        {
            activated -= Time.deltaTime;

            if (activated > 0)
            {
                transform.localRotation = Quaternion.Euler(0f, 0f, rotation);
                rotation += 6;
            }

            if (activated < 0 && player != 0)
            {
                if (player == 1)
                {
                    player_position = new Vector2(Player.transform.position.x, Player.transform.position.y);
                    // The direction is measured from the spawn point (self_x, y 3), not from where
                    // the sword is now, so the heading follows the player's movement relative to
                    // that fixed point.
                    direction = new Vector2(Player.transform.position.x - self_x, Player.transform.position.y - 3f);
                }
                else
                {
                    player_position = new Vector2(Player2.transform.position.x, Player2.transform.position.y);
                    direction = new Vector2(Player2.transform.position.x - self_x, Player2.transform.position.y - 3f);

                }
                // Dividing by a tenth of the distance fixes the speed at 10 units/s: a distance of
                // 5 gives an amount of 0.5, and 5 / 0.5 = 10.
                amount = Mathf.Sqrt(direction.x * direction.x + direction.y * direction.y) / 10f;
                transform.up = direction;
                rb.velocity = direction / (amount);
            }
            // activated keeps falling after the chase starts, so the sword is removed 5 seconds
            // later.
            if(activated < -5 && player != 0)
            {
                Destroy(gameObject);
            }
        }
    }
    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("Player2"))
        {

            player_hurt hurtScript = collision.gameObject.GetComponent<player_hurt>();
            if (hurtScript.ouch <= 0)
            {
                hurtScript.health -= damage;
                hurtScript.ouch = 1;
                FindObjectOfType<AudioManager>().Play("Ouch");
                if (collision.transform.position.x < transform.position.x)
                {
                    hurtScript.rb.velocity = new Vector2(-2f, 2f);
                }
                else
                {
                    hurtScript.rb.velocity = new Vector2(2f, 2f);
                }
                hurtScript.stunning.stun = 1;
            }
        }
    }
}
