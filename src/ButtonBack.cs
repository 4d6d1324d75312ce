using UnityEngine;

public class ButtonBack : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnClick() {
        openMenu();
    }

    void openMenu() {
        // Always goes to MainMenu, whatever scene is open.
        Application.Instance.changeScene("MainMenu");
    }
}
