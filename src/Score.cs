using UnityEngine;
using TMPro;

/// <summary>
/// Simple pickup counter, separate from the shared static1.coins pool.
/// </summary>
public class Score : MonoBehaviour
{

    public int coincount;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Collectible")//defines the collectable as something that may be called upon later in the code
           
        {

            coincount++;//adds 1 to the amount of coins you have ie. 0-1 just one full coin for now
            Destroy(collision.gameObject);//destroys the coin that you have picked up so that its not damn there anymore

        }
    }

}
