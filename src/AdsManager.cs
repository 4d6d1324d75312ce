using UnityEngine;
using Ads;

/// <summary>
/// Asks the ad network for an interstitial and shows it once it is loaded.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;
    public string interstitialId;
    private InterstitialAd interstitial;

    void Awake()
    {
        Instance = this;
    }

    public void showAdmobAds()
    {
        interstitial = new InterstitialAd(interstitialId);
        interstitial.Load();
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
