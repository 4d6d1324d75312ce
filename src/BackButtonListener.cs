using UnityEngine;

/// <summary>
/// MonoBehaviour with an empty Start, so attaching it changes no behaviour.
/// </summary>
public class BackButtonListener : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

}
