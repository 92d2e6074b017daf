using UnityEngine;
using TMPro;

/// <summary>
/// Counts coins for player 1 and shows them; the shared total lives in static1.coins, which static1
/// copies back into coins every frame.
/// </summary>
public class coin_collect : MonoBehaviour
{
    public int coins;
    public TextMeshProUGUI CoinCountText;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //display coins
        CoinCountText.text = coins.ToString();
    }

    //if you touch a coin
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Coin")
        {
            FindObjectOfType<AudioManager>().Play("Coin");
            // Both players add to the same static total, so coins survive scene loads.
            static1.coins = static1.coins + 1;
            Destroy(collision.gameObject);
        }
    }
}
