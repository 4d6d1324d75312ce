using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// isCollision is true while the grate overlaps a slot collider. Level006Brevno ignores log drops
/// during that time.
/// </summary>
public class Level006Reshetka : MonoBehaviour
{
    public bool isCollision;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    void OnTriggerEnter2D(Collider2D col)
    {
       
        if (col.gameObject.name.Contains("brevno_collider"))
        {
            
            isCollision = true;

        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.name.Contains("brevno_collider"))
        {
            isCollision = false;

        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
