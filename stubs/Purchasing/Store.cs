// Stand-in hook for Unity IAP: a test marks the next purchase paid; the receipts issued for paid purchases.
using System.Collections.Generic;

namespace StandIn
{
    public static class Store
    {
        internal static bool payNext;
        internal static readonly Dictionary<string, string> issued = new Dictionary<string, string>();

        static Store()
        {
            Engine.Resetting += () =>
            {
                payNext = false;
                issued.Clear();
            };
        }

        /// <summary>
        /// The next InitiatePurchase is paid: the product gets a fresh receipt and ProcessPurchase is called.
        /// </summary>
        public static void PayNextPurchase()
        {
            payNext = true;
        }
    }
}
