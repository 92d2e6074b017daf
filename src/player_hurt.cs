using UnityEngine;
using UnityEngine.InputSystem;

public class player_hurt : MonoBehaviour
{
    /// <summary>
    /// Field initialisers read static1.healthmax when the component is created; static1 can
    /// overwrite maxhealth afterwards.
    /// </summary>
    public float maxhealth = static1.healthmax;
    public float health = static1.healthmax;
    float auto_heal_second;


    //for counting up how long the player was damage for, counting down invinsibical frames
    public Rigidbody2D rb;
    public int ouch;
    public float time_since_ouch;
    public player_movement stunning;
    private Color default_color;



    //collect inputs 
    private Controls controls;
    private Vector2 move;

    int healthCheat;

    private void Awake()
    {
        default_color = GetComponent<SpriteRenderer>().color;
        controls = new Controls();
        controls.Gameplay.Move.performed += cntxt => move = cntxt.ReadValue<Vector2>();
        controls.Gameplay.Move.canceled += cntxt => move = Vector2.zero;

    }


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        stunning = GetComponent<player_movement>();
        health = maxhealth;
    }

    // Update is called once per frame
    void Update()
    {
        auto_heal_second += Time.deltaTime;
        //showing when the player takes damage for a second, stuns them when damaged, and invincibleframes until end of second
        if (ouch == 1)
        {
            time_since_ouch += Time.deltaTime;
            // Hit timeline: red for the first 0.5 s, stun and colour cleared after 0.5 s,
            // invincibility ends at 1 s.
            if (time_since_ouch > 1.0f)
            {
                ouch = 0;
                time_since_ouch = 0;
            }
            if (time_since_ouch > 0.5f)
            {
                stunning.stun = 0;
                GetComponent<SpriteRenderer>().color = default_color;
            }

            if (time_since_ouch < 0.5f && time_since_ouch > 0)
            {
                TurnRed();
            }
        }
        //dead mechanics
        if (health <= 0 || transform.position.y <= -5)
        {
            health = 0;
            // A dead player is pinned at y = -5, which keeps this check true until respawn moves
            // them.
            transform.position = new Vector2(transform.position.x, -5);
        }
        //cheat

        if (Keyboard.current[Key.O].wasPressedThisFrame && healthCheat == 0)
        {
            health = 1000000;
            healthCheat = 1;
            Debug.Log("Jump cheat activated");
        }
        else if ((Keyboard.current[Key.O].wasPressedThisFrame && healthCheat == 1) || auto_heal_second < 1)
        {
            health = maxhealth;
            healthCheat = 0;
            Debug.Log("Jump cheat deactivated");
        }
    }

    //for taking damage
    void TurnRed()
    {
        GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 0f, 1.0f);

    }
    void DeathSound()
    {
        FindObjectOfType<AudioManager>().Play("Death");
    }
}
