using UnityEngine;

/// <summary>
/// Sword sits on a child of the player and reads the player's weapon_selected, so the sprite and
/// damage follow the currently selected weapon slot.
/// </summary>
public class Sword : MonoBehaviour
{
    enemy_damage enemy_script;
    player_movement movement_script;
    /// <summary>
    /// Damage per weapon slot, indexed by weapon_selected, so it must keep one entry per slot in
    /// player_movement.weapons.
    /// </summary>
    int[] dmg_logs = {2, 3, 4, 2};
    SpriteRenderer spriteRenderer;
    public Sprite[] spriteArray;
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        movement_script = gameObject.transform.parent.GetComponent<player_movement>();
    }

    // Update is called once per frame
    public void Update()
    {
        // spriteArray needs at least four sprites, one per weapon slot, or this indexing throws.
        spriteRenderer.sprite = spriteArray[movement_script.weapon_selected];
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        //hitting enemy hitbox
        if (other.gameObject.tag == "Enemy")
        {
            enemy_script = other.GetComponent<enemy_damage>();
            //make sure only doing damage 1 time during the minion's i-frames
            if (enemy_script.ouch == 0)
            {
                //deal damage. each sword does a different amount of damage
                enemy_script.health -= dmg_logs[movement_script.weapon_selected];
                
                //knockback
                if (other.transform.position.x > transform.position.x)
                {
                    // Knockback pushes the enemy away from the sword: +1 when the enemy is to the
                    // right, -1 when to the left.
                    enemy_script.Knockback(1);
                }
                else
                {
                    enemy_script.Knockback(-1);
                }
                enemy_script.ouch = 1;
            }
        }

        //if the minion shield is smacked from behind the minion takes damage, otherwise the sword is blocked
        if (other.gameObject.tag == "shield")
        {
            enemy_script = other.GetComponent<enemy_damage>();
            if(enemy_script.ouch == 0)
            {
                // A negative x scale faces left; damage only lands when the sword is on the side
                // the shield faces away from, for example sword to the right of a left-facing
                // shield.
                if ((transform.position.x - other.transform.position.x > 0 && other.transform.localScale.x < 0) || (transform.position.x - other.transform.position.x < 0 && other.transform.localScale.x > 0))
                {
                    enemy_script.health -= dmg_logs[movement_script.weapon_selected];
                    if (other.transform.position.x > transform.position.x)
                    {
                        enemy_script.Knockback(1);
                    }
                    else
                    {
                        enemy_script.Knockback(-1);
                    }
                    enemy_script.ouch = 1;
                }
                else
                {
                    FindObjectOfType<AudioManager>().Play("ShieldHit");
                }
            }
        }

        //if attacking the cannonball hit it back
        if (other.gameObject.tag == "ball")
        {
            FindObjectOfType<AudioManager>().Play("EnemyHit");
            // A negative hit_back value is what sends the ball back toward where it came from.
            other.GetComponent<cannonball>().hit_back = -2;
        }
    }

    //the flame sword melts ice it touches
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ice")
        {
            //ice fades if it has fire on it
            if(movement_script.weapon_selected == 2)
            {
                // Slot 2 is the flame weapon; this runs every frame of contact while it is
                // selected.
                other.GetComponent<ice>().melting = 100;
            }
        }
    }
}
