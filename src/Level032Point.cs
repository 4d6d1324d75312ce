using UnityEngine;

/// <summary>
/// A cell of the board. isCollised is true while a piece rests on it, and the piece learns its
/// point; angle turns the guide shown over it.
/// </summary>
public class Level032Point : MonoBehaviour
{
    public float angle;
    public bool isCollised;

    void OnTriggerEnter2D(Collider2D col)
    {
        Level032Circles circle = col.gameObject.GetComponent<Level032Circles>();
        if (circle != null)
        {
            isCollised = true;
            circle.collisedPoint = gameObject;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.GetComponent<Level032Circles>() != null)
        {
            isCollised = false;
        }
    }
}
