// Stand-in for AppodealAds.Unity.Api.Appodeal: the static facade, forwarding to the one client the factory gives.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int SKIPPABLE_VIDEO = 2;
        public const int REWARDED_VIDEO = 128;

        static IAppodealAdsClient client;

        static IAppodealAdsClient getInstance()
        {
            if (client == null)
                client = AppodealAdsClientFactory.GetAppodealAdsClient();
            return client;
        }

        public static void initialize(string appKey, int adTypes)
        {
            getInstance().initialize(appKey, adTypes);
        }

        public static void confirm(int adTypes)
        {
            getInstance().confirm(adTypes);
        }

        public static bool show(int adTypes)
        {
            return getInstance().show(adTypes);
        }

        public static bool isLoaded(int adTypes)
        {
            return getInstance().isLoaded(adTypes);
        }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            getInstance().setInterstitialCallbacks(listener);
        }

        public static void setSkippableVideoCallbacks(ISkippableVideoAdListener listener)
        {
            getInstance().setSkippableVideoCallbacks(listener);
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            getInstance().setRewardedVideoCallbacks(listener);
        }
    }
}
