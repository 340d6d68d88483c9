// Stand-ins for the OG framework's services: remote config (no server is asked), analytics,
// rate-us and native share (each logs what it was given), OGUtil, OGIapProductData and
// SplashVersion.
using System.Collections.Generic;
using UnityEngine;

public class OGRemote : Singleton<OGRemote> {
    public RemoteConfig Config = new RemoteConfig();
}

public class OGGoogleAnalytics : Singleton<OGGoogleAnalytics> {
    public void BasicEvent(string category, string action, string label, int value) {
        Debug.Log("OGGoogleAnalytics BasicEvent " + category + " " + action + " " + label + " " + value);
    }
}

public class OGParseAnalytics : Singleton<OGParseAnalytics> {
    public void SaveGameDataToServer() {
        Debug.Log("OGParseAnalytics SaveGameDataToServer");
    }
}

public class OGRateUs : Singleton<OGRateUs> {
    public void ShowNonincentRateUs() {
        Debug.Log("OGRateUs " + OGKeyTech.AskTitleNonIncent + " " + OGKeyTech.AskMessageNonIncent);
    }

    public bool ShowIncentRateUsIfConditionsAndTimingOk() {
        return false;
    }
}

public class OGNativeHelper : Singleton<OGNativeHelper> {
    public void TakeScreenshotAndShare(string message, string url) {
        Debug.Log("OGNativeHelper TakeScreenshotAndShare " + message + " " + url);
    }
}

public static class OGUtil {
    /// <summary>
    /// "{4,0,3,60,2,100}" gives the six ints.
    /// </summary>
    public static int[] ConvertStringtoIntArray(string text) {
        List<int> values = new List<int>();
        foreach (string part in text.Trim().TrimStart('{').TrimEnd('}').Split(',')) {
            if (part.Trim().Length > 0) values.Add(int.Parse(part.Trim()));
        }
        return values.ToArray();
    }

    /// <summary>
    /// PadZero(5, 4) gives "0005".
    /// </summary>
    public static string PadZero(int value, int width) {
        return value.ToString().PadLeft(width, '0');
    }
}

public class OGIapProductData {
}

public enum SplashVersion {
    AnimationVer
}
