using UnityEngine;

using TunnelGame;

public class OpenUrlOnClickForAnyPlatform : MonoBehaviour
{
    public string iOsUrl;

    public string androidUrl;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnClick()
    {
        // Both comparisons are exact and case-sensitive, so any other targetPlatform value opens
        // no link at all.
        if (TunnelGame.Constants.targetPlatform == "android") {
            UnityEngine.Application.OpenURL(androidUrl);
        }
        if (TunnelGame.Constants.targetPlatform == "iOs") {
            UnityEngine.Application.OpenURL(iOsUrl);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
