using UnityEngine;

/// <summary>
/// One arm of the guide: the cell a piece moves to along it, the point its tip lies on.
/// </summary>
public class Level032Shupalca : MonoBehaviour
{
    public GameObject cell;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.GetComponent<Level032Point>() != null)
        {
            cell = col.gameObject;
        }
    }
}
