using UnityEngine;

public class RateUs : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void clickRateInMainMenu() {
        // Storing 1 under "rate" records that the player chose to rate; neither later button
        // writes it.
        PlayerPrefs.SetInt("rate", 1);
        ProgressManager.Instance.hideRateBanner();
    }

    public void clickLaterInMainMenu() {
        ProgressManager.Instance.hideRateBanner();
        // Later from the main menu hides the banner and then quits the app.
        UnityEngine.Application.Quit();
    }

    public void clickLaterInGame() {
        ProgressManager.Instance.hideRateBanner();
        print("hide");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
