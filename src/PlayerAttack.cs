/*
 * Drives a sword swing by turning Sword2 in steps and enabling the Sword collider at the top of
 * the swing. Attack() and Attack2() both start a swing by setting direction. Attack2() reads
 * RightShift or L and acts only on the object tagged "Player2". Update then adds direction to
 * rotation about every 0.03 s. At +60 degrees the swing reverses, enables the collider and may
 * spawn a beam; at -60 it resets. dmg_logs, indexed by player_movement.weapon_selected, sets both
 * the swing speed and the beam damage.
 */
using UnityEngine;
using UnityEngine.InputSystem;


public class PlayerAttack : MonoBehaviour
{
    public bool attacking;
    private float attackTimer;
    private float swing_time = 0;
    public GameObject Beam;
    private float attackCooldown = 0.3f;
    public Collider2D Sword;
    public GameObject Sword2;
    public float direction = 0f;
    public float rotation = 0f;
    int[] dmg_logs = { 2, 3, 5, 2 };//array for the durability and damage of the weapons.
    player_movement movement_script;

    private void Awake()
    {

        Sword.enabled = false;
        movement_script = gameObject.GetComponent<player_movement>();
        
    }

    private void Update()
    {
        if (!PauseMenu.isPaused)
        {

            swing_time += Time.deltaTime;
            if (swing_time > 0.03f)
            {
                if (direction != 0)
                {
                    rotation += direction;
                    Sword2.transform.localRotation = Quaternion.Euler(0, 0, rotation);
                    swing_time = 0;
                }
            }

            if (attackTimer > 0)
            {
                attackTimer -= Time.deltaTime;
            }
            else
            {
                attacking = false;
                Sword.enabled = false;
            }
            Attack2();
        }
        // This runs even while paused. The direction > 0 check makes the top of the swing fire
        // only once, because direction flips negative right after.
        if (rotation >= 60)
        {
            if (direction > 0)
            {
                Sword.enabled = true;
                make_beam();
                direction *= -1;
            }
        }
        if (rotation <= -60)
        {
            Sword.enabled = false;
            direction = 0;
            rotation = 0;
            Sword2.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }

    public void Attack()
    {
        if (!PauseMenu.isPaused)
        {

            // A weapon with value 5 must wait more than 0.5 s after the last rotation step, and a
            // value of 2 needs 0.2 s. swing_time resets at every step, so no new swing can start
            // during a swing.
            if (!attacking && swing_time > dmg_logs[movement_script.weapon_selected] / 10f)
            {
                attacking = true;
                // Heavier weapons swing slower. A value of 2 gives 12/2+6 = 12 degrees a step,
                // reaching 60 in 5 steps. A value of 5 gives 8.4 degrees a step.
                direction = 12f / dmg_logs[movement_script.weapon_selected] + 6f;
                attackTimer = attackCooldown;
            }
        }
    }
    public void Attack2()
    {
        if (!PauseMenu.isPaused)
        {
            if(Keyboard.current[Key.RightShift].isPressed || Keyboard.current[Key.L].isPressed)
            {
                if (gameObject.tag == "Player2")
                {
                    if (!attacking && swing_time > dmg_logs[movement_script.weapon_selected] / 10f)
                    {
                        attacking = true;
                        attackTimer = attackCooldown;
                        direction = 12f / dmg_logs[movement_script.weapon_selected] + 6f;
                    }
                }
            }
        }
    }
    private void make_beam()
    {
        // Only weapon index 3 fires a beam. The beam is a tenth of the player's scale and aimed by
        // the player's x scale.
        if (movement_script.weapon_selected ==3)
        {
            GameObject new_beam = Instantiate(Beam);
            new_beam.transform.localScale = transform.localScale/10;
            new_beam.transform.position = transform.position;

            new_beam.GetComponent<beam>().damage = dmg_logs[movement_script.weapon_selected];
            new_beam.GetComponent<beam>().speed = 0.015f;
            new_beam.GetComponent<beam>().life_time = 0.5f;
            new_beam.GetComponent<beam>().direction = transform.localScale.x;
        }
    }
}
