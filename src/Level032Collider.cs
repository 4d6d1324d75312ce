/*
 * Tracks the "shupalca" object this pointer last entered. Leaving clears it only when the exited
 * object is that same one, so with overlapping entries the newest is kept.
 */
using UnityEngine;

public class Level032Collider : MonoBehaviour
{
    public GameObject collisedShupalca;
    private void Start()
    {
        
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name.Contains("shupalca"))
        {
            collisedShupalca = col.gameObject;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject == collisedShupalca)
        {
            collisedShupalca = null;
        }
    }

    private void Update()
    {
        
    }
}
