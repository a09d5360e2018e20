namespace AppodealAds.Unity.Common
{
    /// <summary>
    /// Callbacks raised by the ad plugin for rewarded video load, failure, show, finish and close events.
    /// </summary>
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();

        void onRewardedVideoFailedToLoad();

        void onRewardedVideoShown();

        void onRewardedVideoFinished(int amount, string name);

        void onRewardedVideoClosed();
    }
}
