using UnityEngine;

public class slash : MonoBehaviour
{
    PlayerAttack Slash;
    // Start is called before the first frame update
    void Start()
    {
        Slash = gameObject.transform.parent.GetComponent<PlayerAttack>();
        // Hiding means moving the sprite 100 units below the parent instead of turning it off.
        transform.position = new Vector2(transform.parent.position.x, transform.parent.position.y - 100);
    }

    // Update is called once per frame
    void Update()
    {
        //if in the region to attack with the sword display as active
        if(Slash.direction < 0 && Slash.rotation < 40)
        {
            transform.position = new Vector2(transform.parent.position.x, transform.parent.position.y);
        }
        else
        {
            transform.position = new Vector2(transform.parent.position.x, transform.parent.position.y - 100);
        }
    }
}
