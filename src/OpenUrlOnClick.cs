using UnityEngine;

public class OpenUrlOnClick : MonoBehaviour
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

    private void OnClick()
    {
        // Opens whatever url the Inspector holds, without checking it.
        UnityEngine.Application.OpenURL(url);
    }
}
