/*
 * Flashes the boss red for about half a second and knocks it upward when a ball tag enters its
 * trigger. OnTriggerEnter2D sets ouch, and Update keeps the red tint and counts unpaused time
 * until the flag clears and the starting color comes back.
 */
using UnityEngine;

public class EvilOuch : MonoBehaviour
{
    public int ouch = 0;
    float time_since_ouch = 0;

    Rigidbody2D rb;
    public SpriteRenderer spriteRenderer;
    Color default_color;
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        // Captured before any hit so the tint can be undone.
        default_color = GetComponent<SpriteRenderer>().color;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PauseMenu.isPaused == false)
        {
            if (ouch == 1)
            {
                TurnRed();

                time_since_ouch += Time.deltaTime;
                // Time only advances while unpaused, so pausing freezes the flash.
                if (time_since_ouch > 0.5)
                {
                    Debug.Log("ouch no longer.");
                    ouch = 0;
                    time_since_ouch = 0f;
                    GetComponent<SpriteRenderer>().color = default_color;
                }
            }

        }
    }

    void TurnRed()
    {
        GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 0f, 1f);

    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "ball")
        {
            ouch = 1;
            // Replaces the whole velocity, giving a fixed upward hop of 4 units/s.
            rb.velocity = new Vector2(0f,4f);
        }
    }
}
