/*
 * Fades the boss sprite toward transparent black once BossScript.EvilGuyHealth is below zero;
 * BossScript waits for the static transparency to reach zero before loading the credits.
 */
using UnityEngine;

public class FadeOutBoss : MonoBehaviour
{
    public static float transparency = 1f;
    float dying_time = 0f;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PauseMenu.isPaused == false)
        {
            dying_time += Time.deltaTime;
            if (BossScript.EvilGuyHealth < 0 && dying_time > 0.1f)
            {
                // The step is per frame, so the fade takes 1 / 0.005 = 200 unpaused frames.
                transparency -= 0.005f;
                GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, transparency);
            }
        }
    }
}
