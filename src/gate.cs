/*
 * A gate that rises while a button keeps feeding it presses and sinks when they stop. Every 0.02 s
 * it spends one press to rise 0.03, or with no presses left drops 0.06, always kept between 0 and
 * max_movement above its starting y.
 */
using UnityEngine;

public class gate : MonoBehaviour
{
    public float movement;
    float y;
    public float max_movement = 3f;
    public int pressing = 0;
    float gate_time = 0;
    // Start is called before the first frame update
    void Start()
    {
        y = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        gate_time += Time.deltaTime;
        if (pressing != 0 && gate_time > 0.02f)
        {
            
            movement += 0.03f;
            // button sets pressing to 10 on every trigger-stay frame, so after the player steps
            // off the gate keeps rising for about 10 more ticks, roughly 0.2 s.
            pressing--;
            gate_time = 0;
            
        }
        else if (gate_time > 0.02f && movement > 0)
        {
            movement -= 0.06f;
            gate_time = 0;
        }

        if(movement > max_movement)
        {
            movement = max_movement;
        }
        if(movement < 0)
        {
            movement = 0;
        }
        transform.position = new Vector2(transform.position.x, y + movement);
    }
}
