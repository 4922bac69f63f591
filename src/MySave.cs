using UnityEngine;

/// <summary>
/// Empty component with no lifecycle logic yet; attaching it to an object has no effect.
/// </summary>
public class MySave : MonoBehaviour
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
