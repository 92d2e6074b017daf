/*
 * Chooses which of two players an enemy tracks and whether it is aggressive. Each frame it
 * measures the x distance to both players and prefers the nearer one. It overrides that choice
 * when a player has fallen to y = -5 or below. agro is 1 when the chosen distance is within range.
 * The tracked Player switches to the new choice only after the delaying timer runs out, or at once
 * if the current target has fallen.
 */
using UnityEngine;

public class enemy_agro : MonoBehaviour
{
    public int agro = 1;//0 passive 1 aggro
    public GameObject Player1;
    public GameObject Player2;
    public GameObject Player;
    GameObject PlayerDelay;
    float delay_time = 0f;
    enemy_damage enemy_script;
    public int range;
    float distance1;
    float distance2;
    float distance;
    public float delaying;



    void Start()
    {
        enemy_script = GetComponent<enemy_damage>();
        PlayerDelay = Player;
    }

    // Update is called once per frame
    void Update()
    {
        find_nearest_player();
        if (distance <= range)
        {
            agro = 1;
        }
        else
        {
            agro = 0;
        }
    }
    private void find_nearest_player()
    {
         distance1 = Player1.transform.position.x - transform.position.x;
         distance2 = Player2.transform.position.x - transform.position.x;

        if(distance1 < 0)
        {
            distance1 *= -1;
        }
        if (distance2 < 0)
        {
            distance2 *= -1;
        }

        if (distance1 < distance2)
        {
            PlayerDelay = Player1;
            distance = distance1;
            // The timer restarts only after it has gone negative, so the target can switch at most
            // once per delaying period, for example every 0.5 s if delaying is 0.5.
            if (delay_time < 0f)
            {
                delay_time = delaying;
            }

        }
        else
        {
            PlayerDelay = Player2;
            distance = distance2;
            if (delay_time < 0f)
            {
                delay_time = delaying;
            }
        }

        if (Player2.transform.position.y <= -5f)
        {
            PlayerDelay = Player1;
            distance = distance1;
            if (delay_time < 0f)
            {
                delay_time = delaying;
            }
        }
        if (Player1.transform.position.y <= -5f)
        {
            PlayerDelay = Player2;
            distance = distance2;
            if (delay_time < 0f)
            {
                delay_time = delaying;
            }
        }

        delay_time -= Time.deltaTime;
        if(delay_time < 0f || Player.transform.position.y <= -5f)
        {
            Player = PlayerDelay;
        }
    }
}
