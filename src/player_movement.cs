/*
 * Moves one player character each frame and handles its weapon choice. CalculateMovement turns
 * held directions into a force of -1, 0 or 1 that sets horizontal speed and facing, and runs
 * jumps, dashes and cheat toggles. OnCollisionStay2D feeds ground contact back through can_jump
 * and blocked, and Update decays blocked toward 0. The object's tag picks the controls: "Player"
 * reads the Move action, W and LeftShift, and "Player2" reads the arrow keys, RightShift and K.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using TMPro;
//character movement for players and save static information for next levels

public class player_movement : MonoBehaviour
{
    //collect inputs 
    private Controls controls;
    /// <summary>
    /// Set by the Move callbacks in Awake and zeroed on cancel; only "Player" reads it.
    /// </summary>
    private Vector2 move;

    public Rigidbody2D rb;
    /// <summary>
    /// 1 means a jump is allowed; a jump sets -1 and each floor contact callback adds 1, so getting
    /// from -1 back to 1 takes two callbacks.
    /// </summary>
    public int can_jump;
    //for jump
    public float up_movement;
    /// <summary>
    /// While nonzero, horizontal velocity is left alone, so knockback keeps acting.
    /// </summary>
    public int stun;
    //movement variables
    private int forces;
    /// <summary>
    /// Positive means ground to the right and negative means ground to the left; it stops walking
    /// only toward that side.
    /// </summary>
    public int blocked;

    //for basic jiggle when against a wall
    private float jiggle = 0.0001f;

    public int speed = 1;
    public float hops = 1;

    /// <summary>
    /// Ownership flags by weapon index, where nonzero means owned. static1 and static2 assign their
    /// static array here, so changes to it carry into later scenes.
    /// </summary>
    public int[] weapons = new int[] {1,0,0,0};
    string[] weapon_names = { "basic", "dash", "flame", "beam" };

    public int weapon_selected;
    public TextMeshProUGUI WeaponText;
    private float weapon_change_time;

    public float DashForce;
    public float StartDashTimer;
    float CurrentDashTimer;
    float DashDirection;
    public float DashCoolDown;
    float CurrentDashCoolDown;
    bool isDashing;

    int jumpCheat;
    int weaponCheat;
    int saved_weapon1;
    int saved_weapon2;
    int saved_weapon3;


    // Start is called before the first frame update
    void Start()
    {
        //teleport player to door chosen (right or left)
        if (LevelChange.x != 0)
        {
            // An x of 0 leaves the scene's own placement; the +0.2 and -0.2 offsets put the two
            // players on either side of the saved door point.
            if(gameObject.tag == "Player")
            {
                transform.position = new Vector2(LevelChange.x + 0.2f, LevelChange.y);
            }
            else
            {
                transform.position = new Vector2(LevelChange.x - 0.2f, LevelChange.y);
            }
        }

        rb = GetComponent<Rigidbody2D>();

        // weapon_change_time is still 0 here, so this only writes the current weapon's name.
        ChangingWeapon();
    }
    private void Awake()
    {
        controls = new Controls();
        controls.Gameplay.Move.performed += cntxt => move = cntxt.ReadValue<Vector2>();
        controls.Gameplay.Move.canceled += cntxt => move = Vector2.zero;
    }
    // Update is called once per frame
    void Update()
    {
        //extra calculation to reduce input lag of changing direction
        CalculateMovement();
        ChangingWeapon2();

        //slightly change x to make jiggle for when character is up against a wall
        transform.position = new Vector2(transform.position.x + jiggle, transform.position.y);
        // Alternating the sign makes successive nudges cancel, so the position never drifts more
        // than 0.0001 from where physics puts it.
        jiggle = jiggle * -1;

        //being checked vs ground colliders in Oncollect2d (blocked to slightly more than the difference between your feet and your sprite v)
        if(blocked > 0)
        {
            // Counting down one per frame keeps a side block in force for about ten frames after
            // contact stops being reported.
            blocked = blocked - 1;
        }
        else if(blocked < 0)
        {
            blocked = blocked + 1;
        }
    }
    private void OnEnable()
    {
        controls.Gameplay.Enable();
    }
    private void OnDisable()
    {
        controls.Gameplay.Disable();
    }
    public void ChangingWeapon()
    {



        //check buttons, change text, and change selected weapon
        if(weapon_change_time > 0.5f)
        {
            weapon_change_time = 0;
            weapon_selected = weapon_selected + 1;
            if(weapon_selected == 4)
            {
                weapon_selected = 0;
            }
            // This needs at least one nonzero entry in weapons, or it never ends. Example: with
            // weapons {1,0,1,0} and 2 selected, it skips 3 and wraps to 0.
            while (weapons[weapon_selected] == 0)
            {
                weapon_selected = weapon_selected + 1;
                if (weapon_selected == 4)
                {
                    weapon_selected = 0;
                }
            }
        }
        WeaponText.text = weapon_names[weapon_selected];
    }
    public void ChangingWeapon2()
    {



        //check buttons, change text, and change selected weapon
        if (Keyboard.current[Key.K].isPressed && gameObject.tag == "Player2")//for player 2
        {
            // Holding K repeats a change every half second, because each change resets the timer.
            if (weapon_change_time > 0.5f)
            {
                weapon_change_time = 0;
                weapon_selected = weapon_selected + 1;
                if (weapon_selected == 4)
                {
                    weapon_selected = 0;
                }
                while (weapons[weapon_selected] == 0)
                {
                    weapon_selected = weapon_selected + 1;
                    if (weapon_selected == 4)
                    {
                        weapon_selected = 0;
                    }
                }
            }
            WeaponText.text = weapon_names[weapon_selected];
        }
    }
    public void CalculateMovement()
    {
        if (PauseMenu.isPaused == false)
        {
            // This is the only place the weapon-change timer grows, so no changes happen while
            // paused.
            weapon_change_time += Time.deltaTime;
            //for movement, holding direction equals a force
            forces = 0;

            //player 1
            if ((move.x > 0.25 && gameObject.tag == "Player") || (Keyboard.current[Key.RightArrow].isPressed && gameObject.tag == "Player2"))//for player 2
            {
                forces = forces + 1;
                transform.localScale = new Vector2(1, transform.localScale.y);

            }
            // Holding both directions gives forces 0, while facing ends left because this check
            // runs last.
            if ((move.x < -0.25 && gameObject.tag == "Player") || (Keyboard.current[Key.LeftArrow].isPressed && gameObject.tag == "Player2"))//for player 2
            {
                forces = forces - 1;
                transform.localScale = new Vector2(-1, transform.localScale.y);
            }
            if ((Keyboard.current[Key.W].wasPressedThisFrame && gameObject.tag == "Player") || (Keyboard.current[Key.UpArrow].wasPressedThisFrame && gameObject.tag == "Player2"))//for player 2
            {
                if (can_jump == 1 || jumpCheat == 1)
                {
                    // Zeroing vertical speed makes every jump impulse of 22 * hops start from
                    // rest, so jump height doesn't depend on earlier falling or rising.
                    rb.velocity = new Vector2(rb.velocity.x, 0);
                    rb.AddForce(new Vector2(0, 22 * hops), ForceMode2D.Impulse);
                    can_jump = -1;
                    FindObjectOfType<AudioManager>().Play("Jump");


                }

            }


            //checking x and y velocity and initalizing it
            Vector2 velocity = rb.velocity;


            //if not stunned
            if (stun == 0)
            {
                //if not running vs a wall
                rb.velocity = new Vector2(0, velocity.y);
                // && binds before ||, so the player walks right only with no wall on the right and
                // left only with none on the left; moving also clears blocked.
                if (forces == 1 && blocked <= 0 || forces == -1 && blocked >= 0)
                {
                    blocked = 0;
                    rb.velocity = new Vector2(forces * speed, velocity.y);
                }

            }
            CurrentDashCoolDown += Time.deltaTime;
            if ((Keyboard.current[Key.LeftShift].wasPressedThisFrame && gameObject.tag == "Player") || (Keyboard.current[Key.RightShift].wasPressedThisFrame && gameObject.tag == "Player2"))//for player 2
            {
                //dash
                if (can_jump == 1 && forces != 0 && weapon_selected == 1 && CurrentDashCoolDown > DashCoolDown)
                {
                    // A dash needs floor contact, a held direction, the dash weapon at index 1,
                    // and more than DashCoolDown seconds since the last dash.
                    CurrentDashCoolDown = 0;
                    isDashing = true;
                    CurrentDashTimer = StartDashTimer;
                    rb.velocity = Vector2.zero;
                    DashDirection = forces;
                }

            }
                // While the timer runs, this overrides the walking speed set above and keeps the
                // direction held when the dash began.
                if(isDashing == true)
                {
                rb.velocity = new Vector2(transform.right.x * DashDirection * DashForce, velocity.y);
                CurrentDashTimer -= Time.deltaTime;
                if(CurrentDashTimer <= 0)
                {
                    isDashing = false;
                }
            }


            //cheat activate/deactivate
            if (Keyboard.current[Key.P].wasPressedThisFrame && jumpCheat == 0)
            {
                // With jumpCheat on, the jump checks ignore can_jump, which allows jumps in
                // midair.
                jumpCheat = 1;
                Debug.Log("Jump cheat activated");
            }
            else if (Keyboard.current[Key.P].wasPressedThisFrame && jumpCheat == 1)
            {
                jumpCheat = 0;
                Debug.Log("Jump cheat deactivated");
            }
            //cheat activate/deactivate
            if (Keyboard.current[Key.I].wasPressedThisFrame && weaponCheat == 0)
            {
                weaponCheat = 1;
                // Saving entries 1 to 3 lets the second press restore the real ownership.
                saved_weapon1 = weapons[1];
                saved_weapon2 = weapons[2];
                saved_weapon3 = weapons[3];
                weapons[1] = 1;
                weapons[2] = 1;
                weapons[3] = 1;
                Debug.Log("Jump cheat activated");
            }
            else if (Keyboard.current[Key.I].wasPressedThisFrame && weaponCheat == 1)
            {
                weaponCheat = 0;
                weapons[1] = saved_weapon1;
                weapons[2] = saved_weapon2;
                weapons[3] = saved_weapon3;
                Debug.Log("Jump cheat deactivated");
            }
        }

    }
    public void Special()
    {

            // For "Player" the tag alone passes, so each call tries a dash; "Player2" counts only
            // on the frame RightShift goes down. Unlike CalculateMovement, this checks no pause.
            if ((gameObject.tag == "Player") || (Keyboard.current[Key.RightShift].wasPressedThisFrame && gameObject.tag == "Player2"))//for player 2
            {
            //dash
            if (can_jump == 1 && forces != 0 && weapon_selected == 1 && CurrentDashCoolDown > DashCoolDown)
            {
                CurrentDashCoolDown = 0;
                isDashing = true;
                CurrentDashTimer = StartDashTimer;
                rb.velocity = Vector2.zero;
                DashDirection = forces;
            }

        }
    }
    public void Jump()
    {
        if (PauseMenu.isPaused == false)
        {
            //jump if you can
            Debug.Log("jump");
            if (can_jump == 1 || jumpCheat == 1)
            {
                FindObjectOfType<AudioManager>().Play("Jump");

                rb.velocity = new Vector2(rb.velocity.x, 0);
                rb.AddForce(new Vector2(0, 22 * hops), ForceMode2D.Impulse);
                can_jump = -1;


            }
        }
    }
    void OnCollisionStay2D(Collision2D collision)
    {
        // Ground whose pivot is level with or below the player's counts as floor; any other ground
        // is a wall, and its x against the player's x picks the side.
        if (collision.gameObject.tag == "ground")
        {

            //is able to jump
            if (collision.transform.position.y <= transform.position.y)
            {
                if (can_jump != 1)
                {


                    can_jump += 1;
                    blocked = 0;

                }
            }
            else
            {
                if (collision.transform.position.x > transform.position.x)
                {
                    blocked = 10; //being checked vs jiggle in update (blocked to slightly more than the distance between feet and sprite/2 )

                }
                else
                {
                    blocked = -10;
                }

            }
        }
    }
}
