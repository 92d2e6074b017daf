/*
 * Health, hurt state and contact damage for an enemy. When ouch is 1, the sprite turns red for
 * about half a second before its original color returns. At zero health, the object is destroyed
 * half a second later. Touching a player who is not already hurt, while this enemy is not hurt,
 * subtracts damage, knocks the player up and away from the enemy, and stuns them.
 */
using UnityEngine;

public class enemy_damage : MonoBehaviour
{
    public float knockback;
    public int health;
    public int ouch;
    private float time_since_ouch = 0f;
    public int damage;
    private Rigidbody2D rb;
    public SpriteRenderer spriteRenderer;
    private Color default_color;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        default_color = GetComponent<SpriteRenderer>().color;
    }
    void Update()
    {
        if(ouch == 1)
        {
            TurnRed();
            time_since_ouch += Time.deltaTime;
            if(time_since_ouch > 0.5)
            {
                Debug.Log("ouch no longer.");
                ouch = 0;
                time_since_ouch = 0f;
                GetComponent<SpriteRenderer>().color = default_color;
            }

        }

        if (health <= 0)
        {
            Destroy(gameObject, 0.5f);
        }
    }

    public void Knockback(int direction)
    {
        FindObjectOfType<AudioManager>().Play("EnemyHit");
        // Zeroing velocity first makes each hit's impulse the same whatever the enemy was doing
        // before: knockback 4 with direction -1 pushes (-2, 4).
        rb.velocity = new Vector2(0, 0);
        rb.AddForce(new Vector2(0.5f * knockback *direction, knockback), ForceMode2D.Impulse);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("collide");
        if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Player2")
        {

            if(ouch == 0)
            {
                Debug.Log("attacks");
                player_hurt p = collision.gameObject.GetComponent<player_hurt>();
                // Skipping players whose ouch is above 0 keeps overlapping contacts from stacking
                // damage.
                if (p.ouch <= 0)
                {
                    p.health -= damage;
                    p.ouch = 1;
                    FindObjectOfType<AudioManager>().Play("Ouch");
                    //setting velocity so the player isn't bouncing like crazy
                    if (collision.transform.position.x < transform.position.x)
                    {
                        p.rb.velocity = new Vector2(-2f, 2f);
                    }
                    else
                    {
                        p.rb.velocity = new Vector2(2f, 2f);

                    }
                    p.stunning.stun = 1;

                }
            }
        }
    }
    void TurnRed()
    {
        GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 0f, 1f);

    }
}
