using System;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Public fields are read and written by XmlSerializer; fields marked XmlIgnore keep the defaults
/// set here after loading.
/// </summary>
public class RemoteConfigTech{
	public string Sku = OGKey.Sku; // Included to check if config file is compatible to Sku, only for safety check
	public string ConfigSource = "local"; // local, server, serverEmpty, serverNetworkExcept, serverParseExcept, serverOtherExcept, serverEmptyExcept

	// Versioning
	/*
	 * Config Version is used as a way to force update on the remote configs, increment this each time to force update the remote configs
	 */
	public int ConfigVersion = 0;

	/// <summary>
	/// Defaults to the iOS version in OGKeyTech, "2.2".
	/// </summary>
	public string CurrentInReviewIOSAppVersion = OGKeyTech.IOSAppVersion;

	//===============================
	// General App Settings
	//===============================
	public bool IOSInReview = true;
	
	/// <summary>
	/// The InReview property reads only this field; IOSInReview is not consulted there.
	/// </summary>
	public bool AndroidInReview = true; // Final
	
	/// <summary>
	/// Ad interstitial show logic.
	/// Example {battle severityfactor, battle smallmultiplier, battle mediummultiplier, battle largemultiplier, battles with previous paid percentage, current battle paid percentage}
	/// </summary>
	public string AdInterstitialShowLogic = "{4,0,3,60,2,100}"; // Final
	
	// Controls how often server is contacted to ask for config. In case of connection failure remote config cannot be very often
	public int OGRemoteConfigRefreshRateInHours = 4; // Final

	//===============================
	// Cross Sell Settings
	//===============================

	// App
	public string OGCrossSellShowTimingString = "{120,120,-1}";  // Example {60(FirstShow),120(SubsequentShows),-1(IntervalBeforeReturningFromExpire)} // Final
	public int OGCrossSellDownloadConfigOnlyAfterXHours = 4; // Final
	
	//===============================
	// Rate Us Settings
	//===============================

	// RateUs
	/// <summary>
	/// Example {60(FirstShow),120(SubsequentShows),-1(IntervalBeforeReturningFromExpire)}.
	/// </summary>
	public string OGRateUsShowTimingString = "{300,900,-1}"; // Final
	/// <summary>
	/// Has two entries, unlike the three-entry timing strings elsewhere in this class.
	/// </summary>
	public string OGRateUsInReviewShowTimingString = "{3600,-1}"; // Final
	/// <summary>
	/// Max RateUs Feedback Prompt Only (OGRateUsIncent)
	/// Since Incentive prompt will 'finish', cannot blindly use start-up incremental show timing to determine whether feedback prompt has exceeded max
	/// </summary>
	public int OGRateUsMaxNumOfFeedbackPrompt = 1; // Final

	//===============================
	// Incent Rate Us Settings (OGRateUsIncent)
	//===============================
	/// <summary>
	/// Limit lowest score for incent rate us to show (prevent low score gamers from getting coins for free)
	/// Uses OR gate to decide whether to consider score threshold (so that old levels or infinite mode can still pass through)
	/// </summary>
	public int OGRateUsIncentPromptMinimumHighscore = 15; // Final
	/// <summary>
	/// A fraction, 0.75 meaning 75%, not a number like 75.
	/// </summary>
	public float OGRateUsIncentPromptMinimumHighScorePercent = 0.75f; // Final
	
	/// <summary>
	/// Free coins for rating OGProdApp on AppStore
	/// </summary>
	public int OGRateUsIncentCoins = 100; // Final
	
	//===============================
	// Ads Settings
	//===============================

	// AdMgr
	public string OGAdMgrIOSAdEnableString = "{OGAdAdmob,OGAdUnity}"; // choose OGAdAdmob,OGAdChartboost,OGAdUnity // Final
	/// <summary>
	/// Entries must be spelled exactly like the listed names, e.g. OGAdAdmob.
	/// </summary>
	public string OGAdMgrAndroidAdEnableString = "{OGAdAdmob,OGAdUnity}"; // choose OGAdAdmob,OGAdChartboost,OGAdUnity    // Final

	// banner ad
	public string OGAdMgrBannerShowTimingString = "{60,0,-1}";  // Example {60(FirstShow),120(SubsequentShows),-1(IntervalBeforeReturningFromExpire)} // Final
	/// <summary>
	/// Order of the names sets which network is listed first.
	/// </summary>
	public string OGAdMgrBannerOrderString = "{OGAdAdmob}"; // choose OGAdAdmob,OGAdChartboost   // Final
	/// <summary>
	/// Seconds between banner refreshes.
	/// </summary>
	public int OGAdMgrBannerAutoRefreshIntervalInSeconds = 45; // Final

	// interstitial ad
	public string OGAdMgrInterstitialShowTimingString = "{180,90,-1}"; // Example {60(FirstShow),120(SubsequentShows),-1(IntervalBeforeReturningFromExpire)} // Final
	public string OGAdMgrInterstitialOrderString = "{OGAdAdmob}"; // choose OGAdAdmob,OGAdChartboost // Final

	// video ad
	public string OGAdMgrVideoOrderString = "{OGAdUnity}";
	public int OGAdMgrVideoAdIncentCoins = 20; // Final

	//===============================
	// Facebook Settings
	//===============================
	public int OGFacebookRequestMeGapInHours = 4; // Final
	/// <summary>
	/// Upper limits on how many friends and app requests are asked for.
	/// </summary>
	public int OGFacebookNumOfFriendsRequest = 2000; // Final
	public int OGFacebookNumOfAppRequest = 100; // Final

	// Parse
	public float OGParseSamplingProbability = 1f;

	// Upgrade
	public string OGUpgradeIOSLatestAppVersion = "1.0"; // Final
 	
	/// <summary>
	/// The "1.0" defaults sit below the current versions in OGKeyTech, 2.2 on iOS and 2.3 on
	/// Android.
	/// </summary>
	public string OGUpgradeAndroidLatestAppVersion = "1.0"; // Final

	/// <summary>
	/// Uses the braced list form of the other strings; "{}" lists no versions.
	/// </summary>
	public string OGUpgradeIOSCompulsoryUpgradeAppVersion = "{}"; // Final

	public string OGUpgradeAndroidCompulsoryUpgradeAppVersion = "{}"; // Final

	// Analytics
	// Different Analytics version for A/B testing (This is used for extra Analytics not for game logic)
	[XmlIgnore]
	public string OGAnalyticsABTestVersion = "v01";

	// Derived
	[XmlIgnore]
	public bool InReview { get { return AndroidInReview; } }
}
