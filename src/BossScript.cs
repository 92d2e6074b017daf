/*
 * Drives a boss fight. A countdown in timer triggers CallAttack, which picks one of four random
 * attacks, or every fourth call also aims the cannon at a randomly chosen player. A picked attack
 * is not fired at once: CallAttack loads counters (lightning_strikes, stone_position, swords), and
 * DoAttacks spends them one spawn at a time whenever attack_delay_timer runs out. Other scripts
 * read the static fields: EvilGuyHealth drives the boss fade and is lowered by cannonballs, and
 * LockedPlayerCannon tells cannonballs which player to chase. Once health is below zero and the
 * fade has finished, the loading overlay starts and the credits scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Slider = UnityEngine.UI.Slider;

public class BossScript : MonoBehaviour
{
    /// <summary>
    /// Starts below the -6.5 threshold in DoAttacks, so no stones fall until CallAttack resets it
    /// to 6.3.
    /// </summary>
    public float stone_position = -10;
    public Transform Target;
    public GameObject Player1;
    public GameObject Player2;
    public GameObject cannon;
    public GameObject cannonball;
    public GameObject lava;
    public GameObject sword;
    public GameObject stone;
    public GameObject lightning;
    public int lightning_strikes = 0;

    /// <summary>
    /// Static, so its value persists across scene loads unless other code resets it.
    /// </summary>
    public static int EvilGuyHealth = 3;
    public static int EvilAttack = 0;
    public static int AttacksThrown = 0;
    /// <summary>
    /// 0 targets Player1 and 1 targets Player2; cannonball instances read it every frame.
    /// </summary>
    public static int LockedPlayerCannon = 0;
    public static bool useCannon = false;
    public int cannonballs = 3;

    public float timer;
    public float attack_delay_timer;
    public int swords = 0;
    public float cannontimer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PauseMenu.isPaused == false)
        {
            timer -= Time.deltaTime;
            DoAttacks();
            if (timer < 0)
            {
                // Every spawn helper sets timer again, so the next random attack comes only after
                // the last spawn of the current one plus that helper's delay.
                CallAttack();
            }
            if (useCannon)
            {
                RotateTowards(Target.position);
            }
            
            // Strictly below zero, so from the starting value 3 it takes four cannonball hits (3,
            // 2, 1, 0, -1).
            if (BossScript.EvilGuyHealth < 0)
            {
                FindObjectOfType<AudioManager>().Play("EvilDeath");

                if (FadeOutBoss.transparency <= 0)
                {
                    // Makes the loading overlay count upward; the scene switches only once
                    // loading.loader is back at 1.5 or more.
                    loading.begin_loading = 1;
                    if (loading.loader >= 1.5f)
                    {
                        SceneManager.LoadScene("Credits");
                    }
                }
            }
        }   
    }
    void DoAttacks()
    {
        attack_delay_timer -= Time.deltaTime;
        // The else-if chain spawns at most one of lightning, stones or swords per frame, in that
        // priority, and each branch resets the shared delay so their spawns never overlap.
        if (lightning_strikes > 0 && attack_delay_timer < 0)
        {
            Debug.Log("lightning");
            LightningAttack();
            attack_delay_timer = 0.5f;
            lightning_strikes -= 1;
        }
        else if (stone_position > -6.5 && attack_delay_timer < 0)
        {
            StonesAttack();
            attack_delay_timer = 0.1f;
            // Stones step left 0.5 units per spawn from 6.3, so 26 fall, the last at x -6.2,
            // because -6.7 fails the > -6.5 test.
            stone_position -=  0.5f;
        }
        else if (swords > 0 && attack_delay_timer < 0)
        {
            SwordsAttack();
            attack_delay_timer = 1.5f;
            swords -= 1;
        }
        // This check is separate from the chain, but every branch there sets the delay above zero,
        // so it fires only on a frame where none of them did; each firing picks Target again and
        // holds the chain off for 3 seconds.
        if (cannonballs > 0 && attack_delay_timer < 0)
        {
            CannonAttack();
            attack_delay_timer = 3f;
            cannonballs -= 1;
        }
        cannontimer -= Time.deltaTime;
        // The actual shot comes three seconds after CallAttack sets useCannon; spawning at x 5.02
        // is what makes cannonball.Start mark the ball as homing.
        if (cannontimer < 0 && useCannon)
        {
            useCannon = false;
            FindObjectOfType<AudioManager>().Play("CannonShoot");

            GameObject newCannonball = Instantiate(cannonball);
            newCannonball.transform.position = new Vector2(5.02f, 1.12f);

            timer = 5f;
            cannonballs -= 1;
        }
    }
    void CallAttack()
    {
        // The integer overload of Random.Range excludes the upper bound, so this gives 0 to 3, one
        // value per attack branch.
        EvilAttack = Random.Range(0, 4);
        if (AttacksThrown <= 3)
        {
            AttacksThrown += 1;
            if (EvilAttack == 0)
            {
                LavaAttack();
            }
            if (EvilAttack == 1)
            {
                FindObjectOfType<AudioManager>().Play("EvilOuch");
                FindObjectOfType<AudioManager>().Play("Rockfall");
                // Moving the start back above -6.5 is what restarts the stone run in DoAttacks.
                stone_position = 6.3f;
            }
            if (EvilAttack == 2)
            {
                swords = 10;
            }
            if (EvilAttack == 3)
            {
                lightning_strikes = 20;
            }
        }
        // AttacksThrown counts 1 to 4, so the fourth call throws an attack above and then also
        // switches to the cannon and resets the count.
        if(AttacksThrown > 3)
        {
            CannonAttack();
            AttacksThrown = 0;
            useCannon = true;
            cannontimer = 3f;
        }
    }
    void LavaAttack()
    {
        // Setting direction to 1 makes lava_attack rise; it later reverses and sinks by itself.
        lava.GetComponent<lava_attack>().direction = 1;
        timer = 6f;
    }
    void StonesAttack()
    {
        GameObject stoneAttack = Instantiate(stone);
        stoneAttack.transform.position = new Vector2(stone_position, 4f);
        timer = 1f;
    }
    void SwordsAttack()
    {
        // Random.Range(1, 125) gives 1 to 124, so x spans 0.05 × -59 = -2.95 to 0.05 × 64 = 3.2.
        float sword_x = 0.05f * (Random.Range(1, 125) - 60);
        GameObject newSword = Instantiate(sword);
        FindObjectOfType<AudioManager>().Play("FlyingSword");

        flying_sword swordScript = newSword.GetComponent<flying_sword>();
        newSword.transform.position = new Vector2(sword_x, 3f);
        swordScript.self_x = sword_x;
        swordScript.activated = 1f;
        // Gives 1 or 2; flying_sword may swap the target in its Start.
        swordScript.player = Random.Range(1, 3);
        swordScript.Player = Player1;
        swordScript.Player2 = Player2;
        timer = 3f;
    }
    void CannonAttack()
    {
        LockedPlayerCannon = Random.Range(0, 2);
        if (LockedPlayerCannon == 0)
        {
            Target = Player1.transform;
        } 
        else
        {
            Target = Player2.transform;
        }
    }
    /// <summary>
    /// The parameter hides the Target field. Adding -90 to the atan2 angle, which is measured from
    /// +x, turns the cannon's local up axis toward the target: a target straight to the right gives
    /// 0 - 90 = -90 degrees.
    /// </summary>
    void RotateTowards(Vector2 Target)
    {
        float offset = -90f;
        Vector2 vectorToTarget = Target - (Vector2)transform.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        cannon.transform.rotation = Quaternion.Euler(Vector3.forward * (angle + offset));
    }
    void LightningAttack()
    {
        // Random.Range(1, 125) gives 1 to 124, so x spans 0.1 × -59 = -5.9 to 0.1 × 64 = 6.4.
        float lightning_x = 0.1f * (Random.Range(1, 125) - 60);

        GameObject newLightning = Instantiate(lightning);

        lightning lightningScript = newLightning.GetComponent<lightning>();
        newLightning.transform.position = new Vector2(lightning_x, 0.85f);

        // A can_damage of 0 starts the bolt in its warning phase, which plays an alert and deals
        // no damage for 0.75 s.
        lightningScript.can_damage = 0;
        lightningScript.warning = 0.75f;
        timer = 1f;
    }
}
