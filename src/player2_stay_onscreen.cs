using UnityEngine;

public class player2_stay_onscreen : MonoBehaviour
{
    public float distance;
    public Rigidbody2D rb;
    public float max_distance;
    public GameObject Camera;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Positive when the camera is right of the player.
        distance = Camera.transform.position.x - transform.position.x;
        if (distance > max_distance || distance < -max_distance){
            if(Camera.transform.position.y > -5){
                // Moves the player 1% of the gap each frame, so a gap of 10 shifts them 0.1 toward
                // the camera.
                transform.position = new Vector2(transform.position.x + (distance * 0.01f), transform.position.y);
            }            
        }
    }
}
