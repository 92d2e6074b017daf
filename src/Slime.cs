/*
 * Moves a slime using enemy_agro and enemy_damage on the same object. While agro is 0, it walks at
 * idleSpeed and turns around every two seconds. While agro is 1 and it is not hurt, it hops toward
 * the tracked player every two seconds. The sideways force of each hop grows with the x distance
 * to the player.
 */
using UnityEngine;

public class Slime : MonoBehaviour
{
    public bool chasingPlayer = false;
    private Coroutine slimeUpdate = null;
    private Rigidbody2D body;
    private float time_since_turned = 0f;
    public float idleSpeed = 0.75f;
    public float agroSpeed = 1f;
    public float jumpSpeed = 1f;
    int direction = 1;
    private float time_since_jump = 2f;
    int max_jump = 5;
    public float jump;
    float distance;
    enemy_damage enemy_script;
    enemy_agro enemy_angry;

    void Awake()
    {
        body = GetComponent<Rigidbody2D>();
        enemy_script = GetComponent<enemy_damage>();
        enemy_angry = GetComponent<enemy_agro>();
    }

    void Start()
    {

    }

    void Update()
    {
       
        if(enemy_angry.agro == 0)
        {
            body.velocity = new Vector2(idleSpeed * direction, body.velocity.y);

            if (time_since_turned >= 2f)
            {



                direction *= -1;
                time_since_turned = 0f;
            }
            // Resetting this to 2 makes the first hop happen at once when the slime turns
            // aggressive.
            time_since_jump = 2f;
            time_since_turned += Time.deltaTime;
        }
        if (enemy_angry.agro == 1 && enemy_script.ouch == 0)
        {
            if (time_since_jump >= 2f)
            {
                
                
                jump = max_jump;
                distance = enemy_angry.Player.transform.position.x-transform.position.x;
                time_since_jump = 0f;
                // For example, a player 4 units to the right with idleSpeed 0.75 gives an impulse
                // of (4.5, 5).
                body.AddForce(new Vector2(idleSpeed*distance*1.5f, jump), ForceMode2D.Impulse);
                
            }
            time_since_jump+=Time.deltaTime;
        }
    }
}
