// Stand-in hook for Heyzap: a test makes one rewarded video available and chooses what it reports.
using Heyzap;

namespace StandIn
{
    public static class Ads
    {
        internal static string videoResult;
        internal static HZIncentivizedAd.AdDisplayListener listener;

        static Ads()
        {
            Engine.Resetting += () =>
            {
                videoResult = null;
                listener = null;
            };
        }

        /// <summary>
        /// Makes one rewarded video available; showing it reports the given state
        /// (e.g. "incentivized_result_complete" or "incentivized_result_incomplete").
        /// </summary>
        public static void MakeVideoAvailable(string result)
        {
            videoResult = result;
        }
    }
}
