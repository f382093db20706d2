// Stand-in for the ad and store-link service: nothing is shown or opened, each call only logs
// what would be.
using UnityEngine;

public class AdsInAppManager : MonoBehaviour
{
    public void ShowIntersitialAds()
    {
        Debug.Log("Ads: interstitial shown");
    }

    public void PrivacyPolicyButtonPressed()
    {
        Debug.Log("Ads: privacy policy opened");
    }

    public void showMoreApps()
    {
        Debug.Log("Ads: more apps opened");
    }

    public void showRateUs()
    {
        Debug.Log("Ads: rate us opened");
    }
}
