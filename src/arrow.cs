/*
 * Projectile that moves sideways along direction after a 0.1 s delay. It removes itself when
 * life_time runs out, when it hits a player, or when it touches a Sword-tagged collider. On a
 * player it subtracts damage, sets the player's ouch, knocks the player away from the arrow and
 * sets its stun.
 */
using UnityEngine;

public class arrow : MonoBehaviour
{
    public int damage = 2;
    public float direction;
    public float life_time = 5f;
    public float speed = 0.1f;
    float arrow_time = 0f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        arrow_time += Time.deltaTime;
        if (arrow_time> 0.1f)
        {
            // The step is per frame and is not scaled by time: with speed 0.025 and direction 1,
            // the arrow moves 0.125 units each frame.
            transform.position = new Vector2(transform.position.x + direction * speed * 5, transform.position.y);

        }
        life_time -= Time.deltaTime;

        if(life_time <= 0f && life_time >= -1f)
        {
            Destroy(this.gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("collide");
        if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Player2")
        {
            Debug.Log("attacks");
            player_hurt p = collision.gameObject.GetComponent<player_hurt>();
            p.health -= damage;
            p.ouch = 1;
            if (collision.transform.position.x < transform.position.x)
            {
                p.rb.velocity = new Vector2(-2f, 2f);
            }
            else
            {
                p.rb.velocity = new Vector2(2f, 2f);

            }
            p.stunning.stun = 1;
            Destroy(this.gameObject);
        }
        if (collision.gameObject.tag == "Sword")
        {
            Destroy(this.gameObject);
        }
    }
}
