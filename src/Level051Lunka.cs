/*
 * Marks this finish point as covered when an object whose name contains "orange" enters it; only
 * Level051Ball.setPreviousPos sets the flag back to false.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level051Lunka : MonoBehaviour
{
    public bool isCollised;
    void Start()
    {
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name.Contains("orange"))
        {
            isCollised = true;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
