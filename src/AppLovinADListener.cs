using UnityEngine;

public class AppLovinADListener : MonoBehaviour {
    /// <summary>
    /// Matches by substring, so the order of the checks decides which branch a name containing
    /// several markers takes.
    /// </summary>
    void onAppLovinEventReceived(string ev) {

        if(ev.Contains("REWARDAPPROVEDINFO")) {
            // A reward was granted and is ready to be displayed to the user
            GameObject.FindObjectOfType<ResultScene>().OnVideoShownEnd();
        } else if(ev.Contains("LOADEDREWARDED")) {
            // An ad was successfully loaded 
        } else if(ev.Contains("LOADREWARDEDFAILED")) {
            // An ad failed to load 
        } else if(ev.Contains("HIDDENREWARDED")) {
            // The rewarded ad displayed and the user either skipped or watched the video.
            // Load the next ad in advance.
            AppLovin.LoadRewardedInterstitial();
        }
    }
}
