/*
 * Plays an intro slideshow: each slide fades in during the first half of its time and fades out
 * near the end, then the next sprite shows with 0.5 seconds less time. At index 1, CanContinue
 * turns on, the slide only fades in and stays, and Menu can load the Intro scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MireRelIntro_Script : MonoBehaviour
{
    public float time = 7.85f;
    public float transparencyspeed = 0.01f;
    private int sprite = 0;
    private float transparency = 0;
    public SpriteRenderer spriteRenderer;
    public Sprite[] spriteArray;
    float timer;
    public bool CanContinue;
    // Update is called once per frame
    void Update()
    {
        //after animation done, fade to lobby
        if (sprite == 1)
        {
            CanContinue = true;
            if (transparency < 1 && timer < time / 2)
            {
                // The step is per frame, not scaled by Time.deltaTime, so fade length follows the
                // frame count.
                transparency += transparencyspeed;
            }
            GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, transparency);
        }
        timer += Time.deltaTime;
        //disolve
        if (timer >= time && CanContinue == false)
        {
            time -= 0.5f;
            sprite++;
            timer = 0;
            // sprite never passes 1, because CanContinue then blocks this branch.
            spriteRenderer.sprite = spriteArray[sprite];
        }
        //fade in
        else
        {
            if (CanContinue == false)
            {
                if (transparency < 1 && timer < time / 2)
                {
                    transparency += transparencyspeed;
                }

                //fade out
                else if (transparency > 0 && timer > (1.9 * (time / 2)))
                {
                    // Fade-out starts after 95% of time, for example at about 7.46 seconds of
                    // 7.85.
                    transparency -= transparencyspeed;
                }
                GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, transparency);
            }

        }
    }
    public void Menu()
    {
        if(CanContinue == true)
        {
            SceneManager.LoadScene("Intro");
        }
    }
}
