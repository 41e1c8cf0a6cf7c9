// Stand-in for Unity IAP local receipt validation (UnityEngine.Purchasing.Security): only receipts of purchases the stand-in store was paid for pass.
using System;

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string productID { get; }

        DateTime purchaseDate { get; }

        string transactionID { get; }
    }

    public class IAPSecurityException : Exception
    {
    }

    public class CrossPlatformValidator
    {
        private sealed class Receipt : IPurchaseReceipt
        {
            public string productID { get; set; }

            public DateTime purchaseDate { get; set; }

            public string transactionID { get; set; }
        }

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        /// <summary>
        /// Returns the receipt's one purchase; throws IAPSecurityException unless the stand-in store issued it.
        /// </summary>
        public IPurchaseReceipt[] Validate(string receipt)
        {
            if (receipt == null || !StandIn.Store.issued.TryGetValue(receipt, out string productId))
            {
                throw new IAPSecurityException();
            }
            return new IPurchaseReceipt[]
            {
                new Receipt { productID = productId, purchaseDate = DateTime.Now, transactionID = receipt }
            };
        }
    }
}
