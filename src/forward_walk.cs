using UnityEngine;

/// <summary>
/// Trigger on a child of a skeleton that allows one more walk step while ground is ahead.
/// </summary>
public class forward_walk : MonoBehaviour
{
    // Start is called before the first frame update
    skeleton enemy;
    void Start()
    {
        enemy = transform.parent.GetComponent<skeleton>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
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
