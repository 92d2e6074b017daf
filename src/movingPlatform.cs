/*
 * A platform that swings along a sine path and carries the players standing on it. Every 0.02 s
 * tick it advances its phase seven times, each time moving by distance × sin(phase) × 0.003. With
 * move_when_touch set to 1 it only ticks while touched is positive, and each touch sets touched to
 * 10. OnTriggerStay2D moves a touching player by the same seven steps, at most once per tick for
 * each player tag, using the same_frame flags.
 */
using UnityEngine;

public class movingPlatform : MonoBehaviour
{
    public float speed = 0f;
    public float distance_x = 0f;
    public float distance_y = 0f;
    float move = 0f;
    public float move_when_touch = 0f;
    public int touched = 0;
    float timing = 0f;

    int same_frame_1 = 0;
    int same_frame_2 = 0;
    int i;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        if (PauseMenu.isPaused == false)
        {
            timing += Time.deltaTime;
            // && binds before ||, so the platform moves whenever move_when_touch is 0, or when it
            // is 1 and touched is positive.
            if (move_when_touch == 0 || move_when_touch == 1 && touched > 0)
            {
                if (timing > 0.02)
                {
                    same_frame_1 = 1;
                    same_frame_2 = 1;
                    i = 7;
                    while (i > 0)
                    {
                        // Each step is proportional to sin(move), so the position swings back and
                        // forth; with speed 1 the phase grows by 7 × 0.005 = 0.035 per tick.
                        transform.position = new Vector2(transform.position.x + distance_x * Mathf.Sin(move) * (0.003f), transform.position.y + distance_y * Mathf.Sin(move) * (0.003f));

                        move += speed * 0.005f;
                        i -= 1;
                    }
                    // touched keeps falling below zero while the platform ticks; it only matters
                    // when move_when_touch is 1.
                    touched -= 1;
                    timing = 0;
                }
            }
        }
    }
    public void OnTriggerStay2D(Collider2D collision)
    {
        if (PauseMenu.isPaused == false)
        {
            // && binds tighter than ||, so each tag is paired with its own flag.
            if (collision.gameObject.CompareTag("Player") && same_frame_1 == 1 || collision.gameObject.CompareTag("Player2") && same_frame_2 == 1)
            {
                Debug.Log("shmove");
                i = 7;
                while (i > 0)
                {
                    // All seven of the player's steps use the current phase, whereas the
                    // platform's seven steps each used a newly advanced phase.
                    collision.transform.position = new Vector2(collision.transform.position.x + distance_x * Mathf.Sin(move) * (0.003f), collision.transform.position.y + distance_y * Mathf.Sin(move) * (0.003f));
                    i -= 1;
                }
            }
            if (collision.gameObject.CompareTag("Player"))
            {
                same_frame_1 = 0;
                // Clearing the flag stops repeat carries until the next tick, and touched = 10
                // keeps a touch-driven platform moving for ten more ticks.
                touched = 10;
            }
            else if (collision.gameObject.CompareTag("Player2"))
            {
                same_frame_2 = 0;
                touched = 10;
            }
        }
    }
}
