// Stand-in for the ad and analytics services (AdMob interstitials, Unity Ads, Firebase Analytics),
// which are not to be had here: it shows no ad and sends nothing, it only logs each call.
using UnityEngine;

public class AdsManager
{
    public static AdsManager Instance = new AdsManager();

    public void Show_AdmobInterstitial() => Debug.Log("ad: AdMob interstitial (none shown)");
    public void Show_Unity_Skippable() => Debug.Log("ad: Unity skippable (none shown)");
    public void Update_Firebase_Analytics(string eventName) => Debug.Log("analytics: " + eventName);
}
