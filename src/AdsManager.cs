using UnityEngine;

/// <summary>
/// Stands in for the ad network: no ad is fetched or shown, each call only logs what would show.
/// A rewarded video is ready while the device is online; no interstitial shows after
/// Config.setNoAds().
/// </summary>
public static class AdsManager
{
    public static void initAds()
    {
    }

    public static bool isVideoReady()
    {
        return Config.isConnectedInternet();
    }

    public static void showRewardVideoAds()
    {
        Debug.Log("ads rewarded video");
    }

    public static void showAds()
    {
        if (Config.isNoAds())
            return;
        Debug.Log("ads interstitial");
    }
}
