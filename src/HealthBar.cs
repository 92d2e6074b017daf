using UnityEngine;

//makes health bar move when health goes down, by scaling it.
public class HealthBar : MonoBehaviour
{
    player_hurt Health;
    public GameObject Player;
    float x;
    public float life;
    public GameObject Black;

    // Start is called before the first frame update
    void Start()
    {
        //since border is in wrong position
        x = Black.transform.position.x;
        Health = Player.GetComponent<player_hurt>();
    }

    // Update is called once per frame
    void Update()
    {
        x = Black.transform.position.x;
        life = Health.health;
        //proportional to other sprite scale * (max - (max - health) to let it also go up)
        transform.position = new Vector2(x - (1.1f * ((2.5f / Health.maxhealth) * (Health.maxhealth - Health.health))), transform.position.y);
    }

}
