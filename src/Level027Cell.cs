using UnityEngine;

/// <summary>
/// Ring cell; arrAvailableCells lists the cells a rock on this ring may jump to.
/// </summary>
public class Level027Cell : MonoBehaviour
{
    public bool isCollised;
    public GameObject[] arrAvailableCells;
    public string ringColor;
	
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
