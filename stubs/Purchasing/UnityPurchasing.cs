// Stand-in for Unity IAP (UnityEngine.Purchasing): initialization and the store; every purchase is cancelled unless StandIn.Store.PayNextPurchase was called.
using System;
using StandIn;

namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Calls the listener's OnInitialized at once with a store holding the builder's products.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreController store = new StoreController(listener, new ProductCollection(builder.products));
            // Unity IAP initializes asynchronously and can call OnInitializeFailed, but this calls
            // OnInitialized at once and never fails.
            listener.OnInitialized(store, store);
        }
    }

    internal sealed class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private readonly IStoreListener listener;

        internal StoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product)
        {
            if (!Store.payNext)
            {
                Debug.Log("Store: purchase of " + product.definition.id + " not paid");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                return;
            }
            Store.payNext = false;
            // The receipt is a random GUID, not a store receipt; ProcessPurchase's return value is
            // ignored, so returning Pending has no effect here.
            string receipt = Guid.NewGuid().ToString("N");
            Store.issued[receipt] = product.definition.id;
            product.receipt = receipt;
            Debug.Log("Store: purchase of " + product.definition.id + " paid");
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>()
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            callback(true);
        }
    }
}
