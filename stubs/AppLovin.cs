// Stand-in for the AppLovin ad SDK (class AppLovin, the ad service): not this project's code. No ad
// is shown: loading makes that ad ready, showing a ready ad uses it up as watched (a rewarded one
// has its reward approved) and closed, and showing one not ready fails its load. Each event goes
// to the listener object as the message OnADCallBack, as the SDK reports to Unity.
using UnityEngine;

public static class AppLovin
{
    private static string listener;
    private static bool rewardedReady, interstitialReady;

    public static void SetSdkKey(string sdkKey)
    {
        Debug.Log("AppLovin sdk key: " + sdkKey);
    }

    public static void InitializeSdk()
    {
        Debug.Log("AppLovin initialized");
    }

    public static void SetUnityAdListener(string gameObjectName)
    {
        listener = gameObjectName;
    }

    public static void LoadRewardedInterstitial()
    {
        rewardedReady = true;
        Report("LOADEDREWARDED");
    }

    public static void PreloadInterstitial()
    {
        interstitialReady = true;
        Report("LOADEDINTER");
    }

    public static bool IsIncentInterstitialReady()
    {
        return rewardedReady;
    }

    public static bool HasPreloadedInterstitial()
    {
        return interstitialReady;
    }

    public static void ShowRewardedInterstitial()
    {
        bool watched = rewardedReady;
        rewardedReady = false;
        if (watched)
            Report("REWARDAPPROVEDINFO|1|reward");
        Report(watched ? "HIDDENREWARDED" : "LOADREWARDEDFAILED");
    }

    public static void ShowInterstitial()
    {
        bool watched = interstitialReady;
        interstitialReady = false;
        Report(watched ? "HIDDENINTER" : "LOADINTERFAILED");
    }

    private static void Report(string adEvent)
    {
        GameObject.Find(listener)?.SendMessage("OnADCallBack", adEvent);
    }
}
