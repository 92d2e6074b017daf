/*
 * Moves players between levels by way of the Shop scene, and restarts the level when both players
 * fall. Touching the trigger sets loading.begin_loading and next_level. When loading.begin_loading
 * reads 0, the level is marked loaded. When loading.loader reaches 1.5, the scene changes. Leaving
 * a level stores its next_scene in the static out_of_shop and loads Shop, and the shop's instance
 * then loads out_of_shop. Coin and potion counts are kept in statics so a restart can roll them
 * back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelChange : MonoBehaviour
{

    private float frame_time = 0f;

    private player_hurt hurt_script;
    public GameObject Player;
    public GameObject Player2;

    public string current_scene = "";
    public string next_scene = "";
    public bool IsShop;
    static string out_of_shop = "";
    /// <summary>
    /// Static snapshot that PlayerDeathRestart uses to restore static1.coins. Checkpoints and scene
    /// changes overwrite it.
    /// </summary>
    public static int coin_count = static1.coins;
    public static int potion_count = static1.potions;

    /// <summary>
    /// Checkpoint position written by checkpoint. Every scene change here sets it back to zero.
    /// </summary>
    public static float x = 0f, y = 0f;
    int next_level = 0;
    int loaded = 0;
    // Start is called before the first frame update
    void Start()
    {
        hurt_script = Player.GetComponent<player_hurt>();
    }

    // Update is called once per frame
    void Update()
    {

        PlayerDeathRestart();

        if(loading.begin_loading == 0)
        {
            loaded = 1;
        }

        if (IsShop && loaded == 1 && next_level  ==1)
        {
            if (loading.loader >= 1.5f)
            {
                coin_count = static1.coins;
                potion_count = static1.potions;

                x = 0f;
                y = 0f;

       
                
                SceneManager.LoadScene(out_of_shop);

            }
        }

        else
        {
            if (loaded == 1 && next_level == 1)
            {
                if (loading.loader >= 1.5f) {
                    coin_count = static1.coins;
                    potion_count = static1.potions;
                    y = 0f;
                    x = 0f;

                    out_of_shop = next_scene;

                    SceneManager.LoadScene("Shop");

                }
            }
        }

    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Player2")
        {
            loading.begin_loading = 1;

            next_level = 1;
        }

    }
    private void PlayerDeathRestart()
    {
        // Restarts only when both players are at or below y = -5. Until loading.loader reaches
        // 1.4, it only starts the loading sequence.
        if (Player.transform.position.y <= -5f && Player2.transform.position.y <= -5f)
        {
            if(loading.loader >= 1.4f) {
                SceneManager.LoadScene(current_scene);
                Player.GetComponent<coin_collect>().coins = 0;
                static1.coins = coin_count;
                static1.potions = potion_count;
            }
            else
            {
                loading.begin_loading = 1;
               
            }
            
        }
    }
}
