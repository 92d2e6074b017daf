/*
 * A cannonball that, once fired from the boss cannon, homes on whichever player
 * BossScript.LockedPlayerCannon names. Start marks it as homing only when it spawns at the barrel
 * position, and Update aims it again every frame. Touching a player deals damage with knockback
 * and stun unless that player's ouch flag is already set. Touching the boss destroys the ball and
 * lowers the shared boss health.
 */
using UnityEngine;

public class cannonball : MonoBehaviour
{
    public Rigidbody2D rb;
    public int damage = 2;
    public int returned = 1;
    public float speed = 0.5f;
    public float self_x = 0f;
    public Vector2 player_position = new Vector2(0,0);
    public float activated = 0f;
    public Vector2 direction = new Vector2(0, 0);
    public float amount = 0;
    public int hit_back = 0;
    public GameObject Player1;
    public GameObject Player2;

    // Start is called before the first frame update
    void Start()
    {
        // This is an exact float match against the spawn x that BossScript uses (5.02f), so only
        // balls placed there home.
        if (transform.position.x == 5.02f)
        {
            hit_back = 1;
        }
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (PauseMenu.isPaused == false)
        {
            activated += Time.deltaTime;
            

            if (BossScript.LockedPlayerCannon == 0)
            {
                player_position = new Vector2(Player1.transform.position.x, Player1.transform.position.y);
                direction = new Vector2(Player1.transform.position.x - transform.position.x, Player1.transform.position.y - transform.position.y);
            }
            else
            {
                player_position = new Vector2(Player2.transform.position.x, Player2.transform.position.y);
                direction = new Vector2(Player2.transform.position.x - transform.position.x, Player2.transform.position.y - transform.position.y);
            }
            // amount is the distance divided by 1.5, so direction / amount always has length 1.5:
            // a distance of 6 gives an amount of 4 and a speed of 6 / 4 = 1.5 units/s.
            amount = Mathf.Sqrt(direction.x * direction.x + direction.y * direction.y) / 1.5f;
            transform.up = direction;
            if (hit_back != 0) {
                rb.velocity = hit_back * direction / (amount);
            }
            // A ball that falls below y -5 is removed.
            if(transform.position.y < -5)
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
            // ouch works as an invulnerability flag: while it is positive, later trigger-stay
            // frames deal no more damage.
            if (hurtScript.ouch <= 0)
            {
                hurtScript.health -= damage;
                hurtScript.ouch = 1;
                FindObjectOfType<AudioManager>().Play("Ouch");
                // The knockback pushes the player horizontally away from the ball.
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
        if (collision.gameObject.CompareTag("EvilGuy"))
        {
            // Destroy takes effect at the end of the frame, so the health change and the sound
            // below still run.
            Destroy(gameObject);
            BossScript.EvilGuyHealth -= 1;
            FindObjectOfType<AudioManager>().Play("EvilOuch");

        }
    }
}
