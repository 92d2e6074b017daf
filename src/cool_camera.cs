/*
 * Plays an opening zoom. After 2.5 seconds the camera climbs from y -3 and widens from size 1.26
 * in small steps every 0.05 s, then settles at y 0 and size 4.
 */
using UnityEngine;

public class cool_camera : MonoBehaviour
{
    public Camera frame_stuff;
    float timer = 0f;
    int expanding = 0;
    float size = 1.26f;
    float y = -3f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PauseMenu.isPaused == false)
        {
            timer += Time.deltaTime;

            if(timer > 2.5f)
            {
                expanding = 1;
            }
            // While expanding, timer is reset after each step, so it never reaches 2.5 again and
            // the step repeats every 0.05 s.
            if(expanding == 1 && timer > 0.05f)
            {
                y += 0.075f;
                size += 0.0685f;
                timer = 0f;
            }

            transform.position = new Vector3(0f, y, -10f);
            frame_stuff.orthographicSize = size;
            // It takes 41 steps to pass 4 (1.26 + 41 × 0.0685 ≈ 4.07); size stays at that value,
            // so this clamp runs again every frame after that.
            if (frame_stuff.orthographicSize > 4)
            {
                transform.position = new Vector3(0f, 0f, -10f);
                expanding = 0;
                frame_stuff.orthographicSize = 4f;
            }
        }
    }
}
