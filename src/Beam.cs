using UnityEngine;

/// <summary>
/// Projectile attack that waits briefly, then slides horizontally and destroys itself when its
/// lifetime runs out.
/// </summary>
public class beam : MonoBehaviour
{
    public float direction;
    public int damage;
    public float life_time;
    public float speed;
    private float moving_time;
    enemy_damage enemy_script;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        //move in direction (direction is the direction the player is facing)
        moving_time += Time.deltaTime;
        // The beam holds still for its first 0.1 seconds before moving.
        if(moving_time > 0.1f)
        {
            // Movement is per frame, not scaled by deltaTime, so the travel speed depends on frame
            // rate.
            transform.position = new Vector2(transform.position.x + direction * speed * 5, transform.position.y);
        }

        //destroy the attack after life_time is over
        life_time -= Time.deltaTime;
        // The lower bound means the destroy only fires while life_time sits between 0 and -1.
        if(life_time <= 0 && life_time >= -1)
        {
            Destroy(gameObject);
        }
    }

    //same as sword trigger code for attacking minions
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            enemy_script = other.GetComponent<enemy_damage>();
            if (enemy_script.ouch == 0)
            {
                enemy_script.health -= damage;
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
        }
    }
}
