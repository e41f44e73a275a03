namespace FindingLoveGame
{
    /// <summary>
    /// Ad kinds as the host numbers them in its callbacks (the tips argument of RewardListener).
    /// </summary>
    public enum ECAdType
    {
        RewardVideo = 0,
        Interstitial = 1,
        NtInterstitial = 2,
        Splash = 3,
        Banner = 4,
        RewardInterstitial = 5,
        HeartbeatBanner = 6,
        NativeInterstitial = 7,
        FullVideo = 8,
        Feed = 9
    }
}
