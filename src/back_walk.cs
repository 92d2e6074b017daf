using UnityEngine;

/// <summary>
/// Trigger on a child of a dark_knight that allows it to walk again while ground is under it.
/// </summary>
public class back_walk : MonoBehaviour
{
    // Start is called before the first frame update
    dark_knight enemy;
    void Start()
    {
        enemy = transform.parent.GetComponent<dark_knight>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// The parent clears can_walk after each move, so this must keep firing to let it continue.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        Debug.Log("no touch");

        if (other.gameObject.tag == "ground")
        {
            enemy.can_walk = 1;

            Debug.Log("touch");
        }
    }
}
