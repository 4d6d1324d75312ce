using UnityEngine;

/// <summary>
/// A wire's end: nowPressPosition is where the wire it touched ends.
/// </summary>
public class Level011LineObject : MonoBehaviour
{
    public Vector3 nowPressPosition;
}
