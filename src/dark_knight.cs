/*
 * Ranged enemy that, while enemy_agro reports agro, faces the tracked player and fires an arrow
 * every four seconds. It backs away when the player is close sideways and within 4 units up or
 * down. Backing away depends on can_walk: move_away clears it on each call, and a back_walk child
 * trigger sets it again while it overlaps ground. While hurt, its velocity is left to
 * enemy_damage's knockback.
 */
using UnityEngine;

public class dark_knight : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject Arrow;
    public int can_walk = 1;
    public Rigidbody2D rb;
    enemy_agro angry;
    enemy_damage Damage;
    public int direction;
    public float distance;
    public float within_firing;
    float time_since_fired;
    void Start()
    {
        angry = GetComponent<enemy_agro>();
        Damage = GetComponent<enemy_damage>();
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
       
        if (angry.agro==1 )
        {
            distance = angry.Player.transform.position.x - transform.position.x;
            if (angry.Player.transform.position.y - transform.position.y < 4f && angry.Player.transform.position.y - transform.position.y > -4f)
            {
                within_firing = 1f;
            }
            else
            {
                within_firing = 0f;
            }
            if (distance > 0)
            {
                direction = 1;
            }
            else if (distance <= 0)
            {
                direction = -1;
            }
            transform.localScale = new Vector2(direction, transform.localScale.y);
            time_since_fired += Time.deltaTime;
            if(time_since_fired > 4f)
            {
                time_since_fired = 0f;
                create_arrow();
            }
                // Because direction is ±1, this test means the player is less than one unit away
                // on the side the knight faces, for example distance 0.6 with direction 1.
                if ((distance < direction && distance > 0 || distance > direction && distance < 0) && within_firing == 1f)
                {
                    move_away();
                }
                else
                {
                if (Damage.ouch == 0)
                {
                    rb.velocity = new Vector2(0, rb.velocity.y);
                }
                }
        }
    }

    private void create_arrow()
    {
        GameObject new_arrow = Instantiate(Arrow);
        arrow script = new_arrow.GetComponent<arrow>();
        new_arrow.transform.localScale = -transform.localScale; //Since the dark knight is facing away from the player he must fire the arrow in the direction away from him
        new_arrow.transform.position = new Vector2(transform.position.x, transform.position.y+0.1f);

        script.damage = Damage.damage;
        script.speed = 0.025f;
        script.life_time = 2f;
        // The arrow flies along the knight's x scale, which points toward the player. At speed
        // 0.025 it moves 0.125 units per frame and expires after 2 s.
        script.direction = transform.localScale.x;
    }

    private void move_away()
    {
        if(can_walk == 1)
        {
            Debug.Log("move");
            if (Damage.ouch == 0)
            {
                rb.velocity = new Vector2(-0.5f * direction, rb.velocity.y);
            }
        }
        can_walk = 0;     
    }
}
