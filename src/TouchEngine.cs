using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's touch dispatcher on the camera. It sends the front-most object under the pointer
/// OnTouchDown on press, OnTouchDrag while held and OnTouchUp on release, then OnClick when the
/// release is over the same object.
/// </summary>
public class TouchEngine : MonoBehaviour
{
    private GameObject touched;

    void Update()
    {
        Vector2 pos = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            touched = hitObjects(pos).FirstOrDefault();
            if (touched != null)
            {
                touched.SendMessage("OnTouchDown", pos, SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (Input.GetMouseButton(0))
        {
            if (touched != null)
            {
                touched.SendMessage("OnTouchDrag", pos, SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (Input.GetMouseButtonUp(0) && touched != null)
        {
            GameObject released = touched;
            touched = null;
            released.SendMessage("OnTouchUp", pos, SendMessageOptions.DontRequireReceiver);
            if (released != null && hitObjects(pos).FirstOrDefault() == released)
            {
                released.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Objects with an enabled collider under the screen point, front-most (lowest z) first.
    /// </summary>
    public static List<GameObject> hitObjects(Vector2 screenPos)
    {
        Camera cam = Camera.main;
        Vector3 world = cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 0));
        var hits = Physics2D.OverlapPointAll(world)
            .Select(c => new { go = c.gameObject, z = c.transform.position.z, order = sortingOrder(c.gameObject) })
            .Concat(Physics.RaycastAll(cam.ScreenPointToRay(screenPos))
                .Select(h => new { go = h.collider.gameObject, z = world.z + h.distance, order = sortingOrder(h.collider.gameObject) }));
        return hits.OrderBy(h => h.z).ThenByDescending(h => h.order).Select(h => h.go).Distinct().ToList();
    }

    private static int sortingOrder(GameObject go)
    {
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        return sprite != null ? sprite.sortingOrder : 0;
    }
}
