using UnityEngine;

/// <summary>
/// One arm of the guide: the cell a piece moves to along it.
/// </summary>
public class Level032Shupalca : MonoBehaviour
{
    public GameObject cell;
}
