/*
 * Melee enemy that, while agro, faces the tracked player and sets its velocity to one unit per
 * second toward it. Each push clears can_walk, and the forward_walk child trigger sets it again
 * only while it overlaps ground. Velocity is therefore set again only while that trigger touches
 * ground, and never while the skeleton is hurt.
 */
using UnityEngine;

public class skeleton : MonoBehaviour
{
    // Start is called before the first frame update
    public int can_walk = 1;
    public Rigidbody2D rb;
    enemy_agro angry;
    enemy_damage Damage;
    void Start()
    {
        angry = GetComponent<enemy_agro>();
        Damage = GetComponent<enemy_damage>();
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (angry.agro==1)
        {
            if (angry.Player.transform.position.x - transform.position.x > 0)
            {
                transform.localScale = new Vector2(1, transform.localScale.y);
                if (can_walk == 1 && Damage.ouch == 0)
                {
                    rb.velocity = new Vector2(1, rb.velocity.y);
                    can_walk = 0;
                }
            }
            else
            {
                transform.localScale = new Vector2(-1, transform.localScale.y);
                if (can_walk == 1 && Damage.ouch == 0)
                {
                    rb.velocity = new Vector2(-1, rb.velocity.y);
                    can_walk = 0;
                }
            }
        }
    }
}
