using UnityEngine;

/// <summary>
/// Empty behaviour; it has no effect beyond being attached.
/// </summary>
public class CutsceneScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
