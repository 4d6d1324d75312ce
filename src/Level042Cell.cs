using UnityEngine;

/// <summary>
/// Board cell; isBusy holds whether a hexagon shape currently occupies it.
/// </summary>
public class Level042Cell : MonoBehaviour
{
    public bool isBusy;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
