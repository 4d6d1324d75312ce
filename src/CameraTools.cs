using UnityEngine;

public static class CameraTools
{
    /// <summary>
    /// The world rectangle the main (orthographic) camera sees.
    /// </summary>
    public static Rect GetScreenRect()
    {
        Camera camera = Camera.main;
        float height = 2f * camera.orthographicSize;
        float width = height * camera.aspect;
        Vector3 center = camera.transform.position;
        return new Rect(center.x - width / 2f, center.y - height / 2f, width, height);
    }
}
