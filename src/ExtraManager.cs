using UnityEngine;

public class ExtraManager : MonoBehaviour
{
    public static ExtraManager Instance;

    /// <summary>
    /// True where the platform is not mobile: arrow keys stand in for the tilt.
    /// </summary>
    public static bool isDesktop
    {
        get { return !UnityEngine.Application.isMobilePlatform; }
    }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The front-most object under the screen point other than ignore, or null.
    /// </summary>
    public GameObject hitThroughObject(Vector2 screenPos, GameObject ignore)
    {
        foreach (GameObject go in TouchEngine.hitObjects(screenPos))
        {
            if (go != ignore)
            {
                return go;
            }
        }
        return null;
    }
}
