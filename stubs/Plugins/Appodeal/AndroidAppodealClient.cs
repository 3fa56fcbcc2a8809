// Stand-in for AppodealAds.Unity.Android.AndroidAppodealClient: the ad network itself, in process (no Android binding).
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Android
{
    public class AndroidAppodealClient : IAppodealAdsClient
    {
        // The reward the stand-in network reports for a finished rewarded video (settable by the host).
        public static int RewardAmount = 1;
        public static string RewardName = "Coins";

        int loaded;
        IInterstitialAdListener interstitialListener;
        ISkippableVideoAdListener skippableListener;
        IRewardedVideoAdListener rewardedListener;

        public void initialize(string appKey, int adTypes)
        {
            loaded |= adTypes;
        }

        // Confirms the use of skippable video; initialize alone decides what gets loaded here.
        public void confirm(int adTypes)
        {
        }

        public bool isLoaded(int adTypes)
        {
            return (loaded & adTypes) != 0;
        }

        // Shows one loaded ad of the asked types (cached again at once); its listener hears shown, finished, closed on the next frame.
        public bool show(int adTypes)
        {
            int type = loaded & adTypes;
            if ((type & Appodeal.REWARDED_VIDEO) != 0)
            {
                var listener = rewardedListener;
                if (listener != null)
                    Host.Schedule(0f, () =>
                    {
                        listener.onRewardedVideoShown();
                        listener.onRewardedVideoFinished(RewardAmount, RewardName);
                        listener.onRewardedVideoClosed();
                    }, listener as Object);
                return true;
            }
            if ((type & Appodeal.SKIPPABLE_VIDEO) != 0)
            {
                var listener = skippableListener;
                if (listener != null)
                    Host.Schedule(0f, () =>
                    {
                        listener.onSkippableVideoShown();
                        listener.onSkippableVideoFinished();
                        listener.onSkippableVideoClosed();
                    }, listener as Object);
                return true;
            }
            if ((type & Appodeal.INTERSTITIAL) != 0)
            {
                var listener = interstitialListener;
                if (listener != null)
                    Host.Schedule(0f, () =>
                    {
                        listener.onInterstitialShown();
                        listener.onInterstitialClosed();
                    }, listener as Object);
                return true;
            }
            return false;
        }

        public void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            interstitialListener = listener;
        }

        public void setSkippableVideoCallbacks(ISkippableVideoAdListener listener)
        {
            skippableListener = listener;
        }

        public void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedListener = listener;
        }
    }
}
