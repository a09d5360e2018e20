// Stand-in for the ad SDK's front class: no network and no real ads. It keeps the ad types it was initialized with
// (bit flags: 1 interstitial, 128 rewarded video), records each ad it shows for the host to print, and plays a
// rewarded video through the listener's shown, finished and closed callbacks. It pays nothing itself.
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        static int initializedTypes;
        static IRewardedVideoAdListener rewardedVideoListener;

        public static void initialize(string appKey, int adTypes)
        {
            initializedTypes = adTypes;
        }

        public static void disableLocationPermissionCheck()
        {
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedVideoListener = listener;
        }

        public static bool isLoaded(int adTypes)
        {
            return (initializedTypes & adTypes) != 0;
        }

        public static bool show(int adTypes)
        {
            if ((adTypes & 128) == 0)
            {
                Host.Record("ad shown: interstitial");
                return true;
            }
            Host.Record("ad shown: rewarded video");
            rewardedVideoListener?.onRewardedVideoShown();
            rewardedVideoListener?.onRewardedVideoFinished(0, "");
            rewardedVideoListener?.onRewardedVideoClosed();
            return true;
        }
    }
}
