/// <summary>
/// Holds the app's build-time settings as static fields: debug switches, store versions and
/// identifiers, ad, analytics and service keys, prompt texts, iOS post-processing lists and
/// analytics buckets. Static field initializers run in textual order when the class is first used,
/// so each derived value lower down can read the earlier fields it is built from. Two values come
/// from outside the class: the Sku from OGKey and the padded deep-link index from OGUtil.PadZero.
/// Only isPortrait can be reassigned; the rest are readonly references.
/// </summary>
public class OGKeyTech
{
	// Developer Specific
	public static readonly bool IsDebug = false;
	/// <summary>
	/// Like IsDebug, these switches are static readonly rather than const, so other code reads them
	/// at run time instead of having the value compiled into it.
	/// </summary>
	public static readonly bool OpenBackdoorOnStartup = false;
	public static readonly bool IgnoreIOSInReviewFlag = false;
	public static readonly bool SimulateWeakInternet = false;

	// Deep Link
	public static readonly int DeepLinkSchemeIndex = 4;
	
	// Basic information
	public static readonly string IOSAppVersion = "2.2";
	/// <summary>
	/// iOS and Android keep separate version strings and build numbers, here 2.2/6 against 2.3/7.
	/// </summary>
	public static readonly int IOSBuildNumber = 6;
	public static readonly string IOSAppId = "YOUR_IOS_APP_ID";
	
	public static readonly string AndroidAppVersion = "2.3";
	public static readonly int AndroidBuildNumber = 7;
	/// <summary>
	/// Appends the Sku, so each Sku build gets its own package name; OGKey.Sku must be set when
	/// this class initializes.
	/// </summary>
	public static readonly string AndroidPackageName = "com.rentelor." + OGKey.Sku;
	
	// AdMob iOS
	public static readonly string AdmobIOSBannerId = "YOUR_ADMOB_IOS_BANNER_ID";
	public static readonly string AdmobIOSRectangleId = "YOUR_ADMOB_IOS_BANNER_ID";
	public static readonly string AdmobIOSInterstitialId = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";
	
	// Google Analytics
	public static readonly string OGGoogleAnalyticsIOSTrackingId = "YOUR_GA_IOS_TRACKING_ID";

	// AdMob Android
	public static readonly string AdmobAndroidBannerId = "YOUR_ADMOB_ANDROID_BANNER_ID";
	public static readonly string AdmobAndroidRectangleId = "YOUR_ADMOB_ANDROID_BANNER_ID";
	public static readonly string AdmobAndroidInterstitialId = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
	
	public static readonly string OGGoogleAnalyticsAndroidTrackingId = "YOUR_GA_ANDROID_TRACKING_ID";

	// ChartBoost
	public static readonly string ChartboostIOSAppId = "YOUR_CHARTBOOST_IOS_APP_ID";
	public static readonly string ChartboostIOSSignature = "YOUR_CHARTBOOST_IOS_SIGNATURE";

	public static readonly string ChartboostAndroidAppId = "YOUR_CHARTBOOST_ANDROID_APP_ID";
	public static readonly string ChartboostAndroidSignature = "YOUR_CHARTBOOST_ANDROID_SIGNATURE";
	
	// AdUnity
	public static readonly string OGAdUnityIOSVideoId = "YOUR_UNITY_ADS_IOS_GAME_ID";
	public static readonly string OGAdUnityAndroidVideoId = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
	
	// Others
	public static readonly string OGGeoipUserId = "YOUR_GEOIP_USER_ID";
	public static readonly string OGGeoipLicenseKey = "YOUR_GEOIP_LICENSE_KEY";
	
	// Appsee
	public static readonly string OGAppseeApiKey = "";

	/// <summary>
	/// The {0} slot takes one formatting argument, the score; formatting without an argument throws
	/// a FormatException.
	/// </summary>
	public static readonly string OGNativeShareMessage = "Brilliant head shots! I got {0} points in Cannon Hero Must Die! #RentelorStudio";
	public static readonly string OGNativeShareUrl = "http://share.example/cannonhero";
	
	// ====> RateUs <====
	public static readonly string AskTitleInReview = "Love This Game?";
	public static readonly string AskMessageInReview = "Rate us, please?  :)";
	public static readonly string ThankTitleInReview = "Greatly Appreciated!";
	public static readonly string ThankMessageInReview = "Thank you for your kind rating!";
	
	public static readonly string AskTitleNonIncent = "Love This Game?";
	/// <summary>
	/// The star is a non-ASCII character, so this file must be saved in an encoding that keeps it.
	/// </summary>
	public static readonly string AskMessageNonIncent = "Rate us 5★, please?  :)";
	public static readonly string ThankTitleNonIncent = "Greatly Appreciated!";
	public static readonly string ThankMessageNonIncent = "Thank you for your kind rating!";
	
	public static readonly string AskTitleIncent = "One Time Offer";
	/// <summary>
	/// Contains {0} for the coin amount, and \n\n puts a blank line before the offer-limit note;
	/// the thank-you texts below also take the amount at {0}.
	/// </summary>
	public static readonly string AskMessageIncent = "Rate Us 5★ and get {0} FREE coins instantly!\n\nOffer limited to this prompt only";
	public static readonly string ThankTitleIncent = "{0} Free Coins";
	public static readonly string ThankMessageIncent = "Thank you for your kind rating! We have added {0} free coins for you.";

	// Prefill
	public static readonly string FeedbackPrefillMessage = "This game should've ...";
	
	// Language
	public static readonly string OptionUpgradeTitle = "Cannon Hero Update Available";
	public static readonly string OptionUpgradeMessage = "Bang! The newest update for Cannon Hero is here! UPDATE NOW!";
	public static readonly string OptionUpgradePositiveButton = "OK";
	public static readonly string OptionUpgradeNegativeButton = "Later";

	/// <summary>
	/// Unlike the optional upgrade texts above, the compulsory set has no negative button text.
	/// </summary>
	public static readonly string CompulsoryUpgradeTitle = "Cannon Hero Update Available";
	public static readonly string CompulsoryUpgradeMessage = "Bang! The newest update for Cannon Hero is here! UPDATE NOW!";
	public static readonly string CompulsoryUpgradePositiveButton = "OK";
	
	// MAT
	public static readonly string OGMatAdvertiserIdIOS = "YOUR_MAT_ADVERTISER_ID";
	public static readonly string OGMatConversionKeyIOS = "YOUR_MAT_CONVERSION_KEY";
	
	public static readonly string OGMatAdvertiserIdAndroid = "YOUR_MAT_ADVERTISER_ID";
	public static readonly string OGMatConversionKeyAndroid = "YOUR_MAT_CONVERSION_KEY";
	
	// OGIap
	public static readonly string OGIapAndroidInAppBillingBase64EncodedRSAPublicKey = "";
	
	// Facebook
	public static readonly string FacebookAppID = "";
	public static readonly string FacebookAppNamespace = "";
	
	// Parse
	public static readonly string OGParseApplicationID = "YOUR_PARSE_APPLICATION_ID";
	public static readonly string OGParseDotnetKey = "YOUR_PARSE_DOTNET_KEY";

	// AdMgr
	public static readonly int InterstitialFailReloadTimeIntervalInSecs = 40;
	public static readonly int VideoFailReloadTimeIntervalInSecs = 40;

	// OGServer
	public static readonly string OGServerHostName = "https://ogserver-prod.example";

	// Derived
	public static readonly string BundleId = AndroidPackageName;
	/// <summary>
	/// Uses the same Sku suffix as the package name but as one run of letters with no dots.
	/// BundleId, declared just above, reads AndroidPackageName; it is correct only because it comes
	/// after that field, since a static field read before its initializer runs still holds null.
	/// </summary>
	public static readonly string DeepLinkScheme = "comrentelor"+OGKey.Sku;
	/// <summary>
	/// The index 4 and the width argument 4 are both passed to OGUtil.PadZero, and the result is
	/// appended to the same prefix.
	/// </summary>
	public static readonly string DeepLinkSchemeIOS9Index = "comrentelor"+OGUtil.PadZero(DeepLinkSchemeIndex, 4);
	public static readonly int GameFps = 60;
	
	/// <summary>
	/// AppVersion and BuildNumber take the Android values on every platform, because nothing here
	/// picks by platform, so an iOS build reports 2.3/7 rather than 2.2/6.
	/// </summary>
	public static readonly string AppVersion = AndroidAppVersion;
	public static readonly int BuildNumber = AndroidBuildNumber;

	/// <summary>
	/// Entries are comma-separated with a leading comma, so a plain Split(',') on either list
	/// yields an empty first entry.
	/// </summary>
	public static readonly string OGPostprocessFrameworks = ",AdSupport.framework,AudioToolbox.framework,AVFoundation.framework,CoreLocation.framework,CoreTelephony.framework,EventKit.framework,EventKitUI.framework,MediaPlayer.framework,MessageUI.framework,Security.framework,Social.framework,StoreKit.framework,SystemConfiguration.framework,AdSupport.framework,StoreKit.framework,CoreTelephony.framework,AdSupport.framework,CoreData.framework,SystemConfiguration.framework";
	public static readonly string OGPostprocessLibs = ",libsqlite3.0.dylib,libz.dylib,libxml2.dylib,libz.dylib,libsqlite3.dylib";

	/// <summary>
	/// This is the only field that is not readonly, so any code can change it at run time.
	/// </summary>
	public static bool isPortrait = true;
	
	// Analytics
	public static readonly int[] OGAnalyticsEndlessLevelIntervals = { 5,10,15,20,25,30,35,40,45,50,100,150,200};
	public static readonly string[] OGAnalyticsResourceCurrencies = {"Coin", "Character", "CrossSellApp", "Minute"};
	public static readonly string[] OGAnalyticsResourceItemTypes = {"CoinEarn", "CoinSpent", "CharacterBuy", "CharacterReward", "AppCrossed", "AppTimeInMins"};
	/// <summary>
	/// Marking a field readonly only fixes the reference, so callers can still add to or reorder
	/// this list and edit the arrays nearby.
	/// </summary>
	public static readonly System.Collections.Generic.List<int> OGAnalyticsTuningIntervalsInMinutes = new System.Collections.Generic.List<int>(new int[] {1,3,5,10,15,20,25,30,60,120,180,240,300,600,1200});
	/// <summary>
	/// Twenty labels from v01 to v20; RemoteConfigTech's default OGAnalyticsABTestVersion, v01, is
	/// the first one.
	/// </summary>
	public static readonly string[] OGAnalyticsCustomDimension01 = {"v01","v02","v03","v04","v05","v06","v07","v08","v09","v10","v11","v12","v13","v14","v15","v16","v17","v18","v19","v20"};
	/// <summary>
	/// Holds the same fifteen values as OGAnalyticsTuningIntervalsInMinutes but is a separate list,
	/// so a change to one does not show in the other.
	/// </summary>
	public static readonly System.Collections.Generic.List<int> DemoGameAnalyticsTuningIntervalsInMinutes = new System.Collections.Generic.List<int>(new int[] {1,3,5,10,15,20,25,30,60,120,180,240,300,600,1200});
	
	// Misc
	public static readonly string ItunesLinkForWeb = "https://itunes.apple.com/us/app/id"+IOSAppId+"?mt=8";
	/// <summary>
	/// The itms-apps scheme opens the store app on the device, while ItunesLinkForWeb uses https.
	/// Both links need IOSAppId, which is declared above them.
	/// </summary>
	public static readonly string ItunesLinkForIOSDevice = "itms-apps://itunes.apple.com/us/app/id"+IOSAppId+"?mt=8";
	public static readonly string GooglePlayLinkForWeb = "https://play.google.com/store/apps/details?id="+BundleId;
	/// <summary>
	/// The market scheme opens the Play Store app on the device. Both Google Play links use
	/// BundleId, which equals AndroidPackageName, so they include the Sku suffix.
	/// </summary>
	public static readonly string GooglePlayLinkForAndroidDevice = "market://details?id="+BundleId;
}
