/*
 * Fixed per-game settings: store identity, switches for framework features such as ads, IAP and
 * rate-us, font and splash choices, and the hero catalogue. The values are static readonly and
 * inherited additions to OGKeyTech. Other code reads heroName's length to size the hero and
 * character lists.
 */
using UnityEngine;

[System.Serializable] public class OGKey : OGKeyTech
{
    public static readonly string Sku = "cannonhero";
    public static readonly string AppShortNameOnDevice = "Cannon Hero";
    public static readonly string AppStoreTitle = "Cannon Hero Must Die";

    // Enable / Disable Cross Sell
    public static readonly bool EnableTech = true;
    public static readonly bool EnableOGRateUs = true;
    public static readonly bool EnableOGCrossSell = true;

    // Enable / Disable Facebook
    public static readonly bool EnableOGFacebook = false;

    // Enable / Disable Ads
    public static readonly bool EnableOGAdMgrBanner = true;
    public static readonly bool EnableOGAdMgrRectangle = false;
    public static readonly bool EnableOGAdMgrVideo = true;

    // Enable / Disable IAP
    public static readonly bool EnableOGIap = false;

    // Enable / Disable logging
    public static readonly bool EnableTechLogs = false;
    public static readonly bool EnableGameLogs = false;

    public static readonly string SystemFontResourcePath = "Font/SystemFont";
    public static readonly float SystemFontScaleMultipler = 1f;

    // Splash type
    public static readonly SplashVersion SplashVersion = SplashVersion.AnimationVer;

    #region Character ID

    /// <summary>
    /// Index in this array is the hero id used by charactersForCoin and the migration loop; it
    /// holds ten entries.
    /// </summary>
    public static string[] heroName = {
        "HeroRocketBoy",
        "HeroWizard",
        "HeroRanger",
        "HeroAgent",
        "HeroRocketGirl",
        "HeroWitch",
        "HeroLoveRanger",
        "HeroAssassin",
        "HeroMarauder",
        "HeroReaper"};

    /// <summary>
    /// Coin prices aligned index by index with heroName; hero 0 costs 0, which matches it being the
    /// only hero created with both flags false.
    /// </summary>
    public static int[] heroPrice = { 0, 100, 500, 1000, 750, 550, 350, 750, 1500, 1500 };

    #endregion

    /// <summary>
    /// Starting coin cost of the continue option.
    /// </summary>
    public static readonly int ContinueInitPrice = 50;
}
