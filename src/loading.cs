using UnityEngine;

/// <summary>
/// Drives a full-screen black overlay; begin_loading is -1 to fade in, 1 to fade out, 0 to stop.
/// </summary>
public class loading : MonoBehaviour
{
    public static float loader = 1.5f;
    public static int begin_loading = -1;
    float loading_time = 0f;
    // Start is called before the first frame update
    void Start()
    {
        loading.begin_loading = -1;
    }

    // Update is called once per frame
    void Update()
    {
        loading_time += Time.deltaTime;
        if (loading.begin_loading != 0 && loading_time > 0.1f)
        {
            // Alpha steps by 0.1 per frame after the first tenth of a second, e.g. 1.5 reaches 0
            // in 15 frames.
            loading.loader += 0.1f * loading.begin_loading;
            
            GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, loader);
        }
        if(loading.loader <= 0)
        {
            loading.begin_loading = 0;
        }
    }
}
