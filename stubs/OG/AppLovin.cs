// Stand-in for the AppLovin ads SDK: banner and interstitial only log; a rewarded ad is ready
// once loaded, and showing it sends the reward events to the listener object by SendMessage.
using UnityEngine;

public static class AppLovin {
    static bool rewardedReady;
    static string listenerName;

    public static void ShowAd(float x, float y) {
        Debug.Log("AppLovin ShowAd " + x + " " + y);
    }

    public static void ShowInterstitial() {
        Debug.Log("AppLovin ShowInterstitial");
    }

    public static void LoadRewardedInterstitial() {
        rewardedReady = true;
    }

    public static bool IsIncentInterstitialReady() {
        return rewardedReady;
    }

    public static void SetUnityAdListener(string objectName) {
        listenerName = objectName;
    }

    public static void ShowRewardedInterstitial() {
        if (!rewardedReady) return;
        rewardedReady = false;
        Debug.Log("AppLovin ShowRewardedInterstitial");
        GameObject listener = GameObject.Find(listenerName);
        if (listener == null) return;
        listener.SendMessage("onAppLovinEventReceived", "REWARDAPPROVEDINFO");
        listener.SendMessage("onAppLovinEventReceived", "HIDDENREWARDED");
    }
}
