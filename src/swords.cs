using UnityEngine;

/// <summary>
/// Stolen sword that spins toward the magnet until it touches it.
/// </summary>
public class swords : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    public Sprite[] spriteArray;
    public int sword = 1;
    public Rigidbody2D rb;
    int is_rotating = 1;
    int rotation = 0;
    public float magnet_x;
    public float magnet_y;
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = spriteArray[sword];
        rb = GetComponent<Rigidbody2D>();
        // Turns the absolute magnet point into an offset from the spawn, reached in two seconds at
        // this velocity.
        magnet_x -= transform.position.x;
        magnet_y -= transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (PauseMenu.isPaused == false)
        {
            // Only a zero offset on both axes leaves the sword where it is.
            if (is_rotating == 1 && (magnet_x != 0 || magnet_y != 0))
            {
                transform.localRotation = Quaternion.Euler(0f, 0f, rotation);
                rotation += 8;
                rb.velocity = new Vector2(magnet_x / 2f, magnet_y / 2f);
            }
            else
            {
                rb.velocity = new Vector2(0f, 0f);
            }
        }
    }
    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Magnet"))
        {
            is_rotating = 0;
        }
    }
}
