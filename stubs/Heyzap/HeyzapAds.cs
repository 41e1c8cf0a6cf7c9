// Stand-in for Heyzap (Heyzap.HeyzapAds): starting the SDK and its test suite only print.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options)
        {
            Debug.Log("Heyzap: Start " + publisherId);
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("Heyzap: ShowMediationTestSuite");
        }
    }
}
