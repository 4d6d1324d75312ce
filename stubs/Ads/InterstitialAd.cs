// Stand-in for the ad network's SDK that AdsManager talks to: it serves no ads. A load is
// counted and never completes, so no ad is ever loaded or shown.
namespace Ads
{
    public class InterstitialAd
    {
        /// <summary>Stand-in only: how many interstitials were asked for.</summary>
        public static int requests;

        public InterstitialAd(string adUnitId) { }

        public void Load() => requests++;

        public bool IsLoaded() => false;

        public void Show() { }
    }
}
