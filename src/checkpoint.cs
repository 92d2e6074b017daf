/*
 * Flag that, on the first player touch, switches to the SliceFlag sprite and plays a sound. It
 * also saves its position and the current coin and potion counts into LevelChange's statics for a
 * later restart. The activated flag makes every later touch do nothing.
 */
using UnityEngine;

public class checkpoint : MonoBehaviour
{
    int activated = 0;

    private SpriteRenderer spriteRenderer;
    public Sprite SliceFlag;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Player2")
        {
 
                if (activated == 0){
                    spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
                    spriteRenderer.sprite = SliceFlag;
                FindObjectOfType<AudioManager>().Play("Checkpoint");
                    LevelChange.x = transform.position.x;
                    LevelChange.y = transform.position.y;
                    LevelChange.potion_count = static1.potions;
                    LevelChange.coin_count = static1.coins;
                    activated = 1;
                }
        }
    }
}
