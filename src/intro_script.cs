/*
 * Runs an intro slideshow. Each slide fades in during the first half of its display time and fades
 * out after three quarters of it, and each new slide is shown 0.5 s shorter than the last. After
 * the sixth slide the main menu loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class intro_script : MonoBehaviour
{
    public float time = 7.85f;
    float timer;
    int sprite = 0;
    public float transparencyspeed = 0.01f;
    float transparency = 0;
    public SpriteRenderer spriteRenderer;
    public Sprite[] spriteArray;
    public bool CanContinue = false;

    // Update is called once per frame
    void Update()
    {
        if (timer > 2f)
        {
            CanContinue = true;
        }
        timer += Time.deltaTime;    //incrase by frame take in seconds.

        // time starts at 7.85 and drops by 0.5 per slide: 7.85, 7.35, 6.85 and so on.
        if(timer >= time)
        {
            time -= 0.5f;
            sprite++;
            timer = 0;

            // Index 6 ends the show; CanContinue is already true by then, because timer passed 2
            // on its way to the first slide change.
            if (sprite == 6)
            {
                Menu();
            }
            else
            {
                spriteRenderer.sprite = spriteArray[sprite];
            }


        }else if(transparency < 1 && timer < time / 2)
        {
            transparency += transparencyspeed;
        }else if(transparency > 0 && timer > 1.5*(time / 2))
        {
            transparency -= transparencyspeed;
        }
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, transparency);
    }

    public void Menu()
    {
        if (CanContinue)
        {
            SceneManager.LoadScene("MainMenu");
        }
    }
}
