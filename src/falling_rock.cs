/*
 * A spinning rock that is removed when it touches the ground and otherwise hurts any player it
 * overlaps, knocking them away and stunning them unless their ouch flag is already set.
 */
using UnityEngine;

public class falling_rock : MonoBehaviour
{
    private int damage = 2;
    /// <summary>
    /// Rotation is in degrees and grows by 4 each unpaused frame, so the spin speed depends on
    /// frame rate.
    /// </summary>
    int rotation = 0;

    private void Update()
    {
        if (PauseMenu.isPaused == false)
        {
            transform.localRotation = Quaternion.Euler(0f, 0f, rotation);
            rotation += 4;
        }
    }
    public void OnTriggerStay2D(Collider2D collision)
    {
        // The return ends this call once the rock is marked for removal; Destroy itself takes
        // effect at the end of the frame.
        if (collision.gameObject.CompareTag("ground"))
        {
            Destroy(gameObject);
            return;
        }
        
                
        if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("Player2"))
        {

            player_hurt hurtScript = collision.gameObject.GetComponent<player_hurt>();
            // Each hit deals 2 damage; a set ouch flag blocks repeat hits on later trigger-stay
            // frames.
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
