using UnityEngine;

/// <summary>
/// Room 11: the wire being led (activeLine) and the last wire its end touched.
/// </summary>
public class Level011Controller : MonoBehaviour
{
    public GameObject activeLine;
    public GameObject collisedObj;
}
