using UnityEngine;

public class CrashScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The crash effect is removed two seconds after it spawns.
        Destroy(gameObject, 2);
    }
}
