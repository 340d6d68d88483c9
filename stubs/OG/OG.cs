// Stand-in for the OG framework's entry point OG: shortcuts to its singletons.
public static class OG {
    public static OGDatastore Datastore { get { return Singleton<OGDatastore>.Instance; } }
    public static OGEngine Engine { get { return Singleton<OGEngine>.Instance; } }
    public static OGEngineDmz EngineDmz { get { return Singleton<OGEngineDmz>.Instance; } }
    public static OGRemote Remote { get { return Singleton<OGRemote>.Instance; } }
    public static OGGoogleAnalytics GoogleAnalytics { get { return Singleton<OGGoogleAnalytics>.Instance; } }
    public static OGBackdoor Backdoor { get { return Singleton<OGBackdoor>.Instance; } }
    public static OGRateUs RateUs { get { return Singleton<OGRateUs>.Instance; } }
    public static OGParseAnalytics ParseAnalytics { get { return Singleton<OGParseAnalytics>.Instance; } }
}
