/*
 * Once 0.1 seconds have passed, lowers the object 0.005 units per frame for as many frames as
 * melting counts down.
 */
using UnityEngine;

public class ice : MonoBehaviour
{
    public int melting;
    float melt_time;
    void Start()
    {
        
    }
    void Update()
    {
        melt_time += Time.deltaTime;
        if (melt_time > 0.1f && melting > 0)
        {
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.005f);
            melting--;
        }
    }
}
