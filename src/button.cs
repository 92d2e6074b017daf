using UnityEngine;

/// <summary>
/// Pressure plate that holds the parent gate open while a player stands on it.
/// </summary>
public class button : MonoBehaviour
{
    gate gate_script;
    float y;
    // Start is called before the first frame update
    void Start()
    {
        gate_script = transform.parent.GetComponent<gate>();
        y = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the plate at its starting height so players do not push it down.
        transform.position = new Vector2(transform.position.x, y);
    }

    void OnTriggerStay2D(UnityEngine.Collider2D collision)
    {
        Debug.Log("button");
        if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Player2")
        {
            // Each overlap allows ten more 0.03 rises of the gate.
            gate_script.pressing = 10;
        }
    }
}
