/*
 * Acts as the probe Level025Circle sets over a jumped point. It records, once each, the "point"
 * objects already marked occupied when it enters; the circle then reads and clears arrDelItems.
 */
using System.Collections;
using UnityEngine;

public class Level025Collider : MonoBehaviour
{

    public ArrayList arrDelItems = new ArrayList();

    private void Start()
    {
        
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name.Contains("point"))
        {
            if (!arrDelItems.Contains(col.gameObject))
            {
                if (col.gameObject.GetComponent<Level025Point>().isCollised)
                {
                    arrDelItems.Add(col.gameObject);
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name == "name_obj")
        {
            
        }
    }

    private void Update()
    {
        
    }
}
