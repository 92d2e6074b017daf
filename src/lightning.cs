/*
 * A lightning bolt with two phases. Spawned with can_damage 0, it plays an alert and waits warning
 * seconds without harm. It then plays a zap, swaps to its strike sprite and hurts overlapping
 * players for another warning seconds before removing itself. A bolt left at the default
 * can_damage of -1 neither warns nor strikes.
 */
using UnityEngine;

public class lightning : MonoBehaviour
{
    public float warning = 1f;
    private float time;
    public int damage = 2;
    public int can_damage = -1;

    private SpriteRenderer spriteRenderer;
    public Sprite[] spriteArray;
    // Start is called before the first frame update
    void Start()
    {
        if (can_damage == 0)
        {
            FindObjectOfType<AudioManager>().Play("Alert");
        }
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        // The same duration is used again for the strike phase.
        time = warning;
    }

    // Update is called once per frame
    void Update()
    {
        if (PauseMenu.isPaused == false)
        {
            time -= Time.deltaTime;
            if (time < 0)
            {
                if (can_damage == 0)
                {
                    FindObjectOfType<AudioManager>().Play("Zap");
                    can_damage = 1;
                    // With BossScript's warning of 0.75, this gives 0.75 s of warning and then
                    // 0.75 s of active strike.
                    spriteRenderer.sprite = spriteArray[0];
                    time = warning;
                }
                else if (can_damage == 1)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("Player2"))
        {
            // Overlap during the warning phase does nothing.
            if (can_damage == 1)
            {
                player_hurt hurtScript = collision.gameObject.GetComponent<player_hurt>();
                // As with the other hazards, a set ouch flag stops repeat damage.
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
}
