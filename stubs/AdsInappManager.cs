// Stand-in for the ad and in-app store service: the ad network and the app store are not rebuilt
// here, so it shows nothing and logs each request.
using UnityEngine;

public class AdsInappManager : MonoBehaviour
{
    public void showInterstitialAd()
    {
        Debug.Log("Ads: interstitial ad requested");
    }

    public void showMoreApps()
    {
        Debug.Log("Ads: more apps requested");
    }

    public void showRateUs()
    {
        Debug.Log("Ads: rating page requested");
    }
}
