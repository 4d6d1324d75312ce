using UnityEngine;

/// <summary>
/// One hex of a shape; it records the most recent free board cell it has entered.
/// </summary>
public class Level042Hex : MonoBehaviour
{
    public bool isCollised;
    public GameObject collisedObj;


    // Start is called before the first frame update
    void Start()
    {
        
    }


    private void OnTriggerEnter2D(Collider2D col)
    {
        // Cells that are already busy are ignored, so two shapes cannot claim the same cell.
        if(col.gameObject.name.Contains("hexagon1600") && col.gameObject.GetComponent<Level042Cell>().isBusy == false)
        {
            isCollised = true;
            collisedObj = col.gameObject;
        }
    }
    private void OnTriggerExit2D(Collider2D col)
    {
        // Leaving clears isCollised and collisedObj only for the cell that was recorded.
        if (col.gameObject.name.Contains("hexagon1600") && collisedObj == col.gameObject)
        {
            isCollised = false;
            collisedObj = null;
        }
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
