// Stand-ins for the ad services (Unity Ads, and the game's ad layer AdsTest over Unity Ads, Chartboost
// and AdMob): they show nothing and log each request with Debug.Log.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string appId, bool testMode)
        {
            initialized = true;
            Debug.Log("Unity Ads: initialised with " + appId);
        }

        public static bool IsReady() => initialized;
        public static void Show() => Debug.Log("Unity Ads: video shown");
    }
}

public static class AdsTest
{
    public const string UnityAdsId = "unity-ads-id";

    public static void InitializAds() => UnityEngine.Debug.Log("Ad layer: initialised");
    public static void _LoadChartboostGameOver() => UnityEngine.Debug.Log("Chartboost: interstitial cached");
    public static void _ShowAdmobIntertitial() => UnityEngine.Debug.Log("AdMob: interstitial shown");
    public static void _ShowChartboostIntertitial() => UnityEngine.Debug.Log("Chartboost: interstitial shown");
    public static void MoreApps() => UnityEngine.Debug.Log("Chartboost: more apps page shown");
}
