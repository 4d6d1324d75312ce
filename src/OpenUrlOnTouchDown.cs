using UnityEngine;

public class OpenUrlOnTouchDown : MonoBehaviour
{
    public string url;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTouchDown(Vector2 pos)
    {
        // The touch position is ignored; any touch opens the same url.
        UnityEngine.Application.OpenURL(url);
    }
}
