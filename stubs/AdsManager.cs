// Plain stand-in for the ad service: it says what would show and reaches no ad network.
public static class AdsManager
{
    public static void ShowBanner()
    {
        UnityEngine.Engine.Say("ads: the banner would show");
    }

    public static void ShowAdmobInterstitial()
    {
        UnityEngine.Engine.Say("ads: the interstitial would show");
    }
}
