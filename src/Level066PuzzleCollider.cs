/*
 * Edge sensor that reacts only to its partner edge trueCol, raising isCollised on contact and
 * keeping that edge in collisedObj for Level066Puzzle.checkParts.
 */
using UnityEngine;

public class Level066PuzzleCollider : MonoBehaviour
{
    public GameObject trueCol;
    public bool isCollised;
    public GameObject collisedObj;

    // Use this for initialization
    void Start ()
    {
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject == trueCol)
        {
            isCollised = true;
            collisedObj = col.gameObject;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject == trueCol)
        {
            // collisedObj is left set; callers test isCollised first.
            isCollised = false;
        }
    }

    // Update is called once per frame
    void Update ()
    {
    }
}
