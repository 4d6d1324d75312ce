using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A line of tiles: the buttons it holds are its child tiles.
/// </summary>
public class Level067Line : MonoBehaviour
{
    public List<GameObject> arrButtons = new List<GameObject>();

    void Start()
    {
        getButtons();
    }

    public void getButtons()
    {
        arrButtons.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<Level067Button>() != null)
            {
                arrButtons.Add(transform.GetChild(i).gameObject);
            }
        }
    }
}
