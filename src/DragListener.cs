using UnityEngine;

/// <summary>
/// Drags its object with the finger while isTouch, and runs its events on release.
/// </summary>
public class DragListener : EventListener
{
    public bool isTouch = true;
    private Vector3 offset;

    private Vector3 toWorld(Vector2 pos)
    {
        return Camera.main.ScreenToWorldPoint(pos);
    }

    void OnTouchDown(Vector2 pos)
    {
        offset = transform.position - toWorld(pos);
    }

    void OnTouchDrag(Vector2 pos)
    {
        if (isTouch)
        {
            Vector3 p = toWorld(pos) + offset;
            transform.position = new Vector3(p.x, p.y, transform.position.z);
        }
    }

    void OnTouchUp()
    {
        executeEvents();
    }
}
