// Stand-in for the Appodeal ads SDK (rewarded video): a blank ad plays at once and reports to the
// listener that it was shown, finished and closed.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded(bool isPrecache);
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(double amount, string name);
        void onRewardedVideoClosed(bool finished);
        void onRewardedVideoExpired();
    }
}

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int REWARDED_VIDEO = 128;
        static IRewardedVideoAdListener s_Listener;

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { s_Listener = listener; }

        public static bool show(int adTypes)
        {
            if (s_Listener == null || (adTypes & REWARDED_VIDEO) == 0) return false;
            s_Listener.onRewardedVideoLoaded(false);
            s_Listener.onRewardedVideoShown();
            s_Listener.onRewardedVideoFinished(1, "reward");
            s_Listener.onRewardedVideoClosed(true);
            return true;
        }
    }
}
