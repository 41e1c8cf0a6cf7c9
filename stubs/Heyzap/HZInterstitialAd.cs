// Stand-in for Heyzap (Heyzap.HZInterstitialAd): no interstitial is ever available; Show only prints.
using UnityEngine;

namespace Heyzap
{
    public static class HZInterstitialAd
    {
        public static void Fetch()
        {
        }

        public static void Show()
        {
            Debug.Log("Heyzap: no interstitial available");
        }
    }
}
