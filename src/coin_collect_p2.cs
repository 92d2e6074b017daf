using UnityEngine;

/// <summary>
/// Player 2's coin pickup; it has no display and feeds the same shared total as player 1.
/// </summary>
public class coin_collect_p2 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    //if you touch a coin
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Coin")
        {
            FindObjectOfType<AudioManager>().Play("Coin");
            static1.coins = static1.coins + 1;
            Destroy(collision.gameObject);
        }
    }
}
