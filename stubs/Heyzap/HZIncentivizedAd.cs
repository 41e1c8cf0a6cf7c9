// Stand-in for Heyzap (Heyzap.HZIncentivizedAd): a rewarded video is available only after StandIn.Ads.MakeVideoAvailable.
using StandIn;
using UnityEngine;

namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        /// <summary>
        /// Receives the ad's states ("show", "hide", "failed", "incentivized_result_complete",
        /// "incentivized_result_incomplete") and the ad tag.
        /// </summary>
        public delegate void AdDisplayListener(string state, string tag);

        internal const string DefaultTag = "default";

        public static void Fetch()
        {
        }

        public static bool IsAvailable()
        {
            return Ads.videoResult != null;
        }

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            Ads.listener = listener;
        }

        /// <summary>
        /// Shows the available video and uses it up: "show", its result, "hide". Without one, "failed".
        /// </summary>
        public static void Show()
        {
            AdDisplayListener listener = Ads.listener;
            string result = Ads.videoResult;
            if (result == null)
            {
                Debug.Log("Heyzap: no incentivized ad available");
                listener?.Invoke("failed", DefaultTag);
                return;
            }
            Ads.videoResult = null;
            Debug.Log("Heyzap: incentivized ad " + result);
            listener?.Invoke("show", DefaultTag);
            listener?.Invoke(result, DefaultTag);
            listener?.Invoke("hide", DefaultTag);
        }
    }
}
