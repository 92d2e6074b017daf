/*
 * Raises the lava when BossScript sets direction to 1 and then lowers it back. Every 0.02 s the
 * offset changes by 0.03 × direction. At an offset of 4 the direction becomes -2, so the lava
 * sinks twice as fast, and at 0 it stops.
 */
using UnityEngine;

public class lava_attack : MonoBehaviour
{
    float movement;
    float y_position;
    public int direction = 0;
    float lava_time = 0;
    // Start is called before the first frame update
    void Start()
    {
        y_position = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (PauseMenu.isPaused == false)
        {
            lava_time += Time.deltaTime;

            if (lava_time > 0.02f)
            {
                movement += 0.03f * direction;
                transform.position = new Vector2(transform.position.x, y_position + movement);
                if (movement >= 4)
                {
                    // 1 × -2 gives -2, the sinking rate that the check below looks for.
                    direction *= -2;
                }
                else if (movement < 1f && direction == 1)
                {
                    // A rise therefore jumps straight to an offset of 1 on its first tick (0.03 is
                    // below 1).
                    movement = 1;
                }
                else if (movement <= 0f && direction == -2)
                {
                    direction = 0;
                }
                lava_time = 0;
            }
        }
    }
}
