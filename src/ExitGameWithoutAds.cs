using UnityEngine;

public class ExitGameWithoutAds : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnClick() {
        // Quits at once, with no confirmation step.
        UnityEngine.Application.Quit();
    }
}
