/*
 * Collects into arrBlueSquares, once per object, each object entering this trigger whose name
 * contains "orangeSquare"; Level050Ball clears the list before each swipe and reads it in move().
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level050BallCollider : MonoBehaviour
{
    public List<GameObject> arrBlueSquares = new List<GameObject>();
    void Start()
    {
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name.Contains("orangeSquare") && !arrBlueSquares.Contains(col.gameObject))
        {
            arrBlueSquares.Add(col.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
