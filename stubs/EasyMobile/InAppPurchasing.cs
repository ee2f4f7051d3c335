// Stand-in for EasyMobile's in-app purchasing: a store of registered products that answers unpaid.
using System;
using UnityEngine.Purchasing;

namespace EasyMobile
{
    public static class InAppPurchasing
    {
        public static event Action InitializeSucceeded;
        public static event Action InitializeFailed;
        public static event Action<IAPProduct> PurchaseCompleted;
        public static event Action<IAPProduct> PurchaseFailed;
        public static event Action RestoreCompleted;
        public static event Action RestoreFailed;

        // stand-in: filled in later
        // Host side: a product of the store, with its price.
        public static void AddProduct(string name, string id, decimal price, string isoCurrencyCode = "USD")
        {
        }

        // Host side, for a test's own call only: the pending purchase of that product completes.
        public static void CompletePurchase(string productName)
        {
        }

        public static void InitializePurchasing()
        {
        }

        public static bool IsInitialized()
        {
            return false;
        }

        public static void Purchase(string productName)
        {
        }

        public static void PurchaseWithId(string productId)
        {
        }

        public static void RestorePurchases()
        {
        }

        public static bool IsProductOwned(string productName)
        {
            return false;
        }

        public static IAPProduct GetIAPProductByName(string productName)
        {
            return null;
        }

        public static IAPProduct GetIAPProductById(string productId)
        {
            return null;
        }

        public static Product GetProduct(string productName)
        {
            return null;
        }

        public static ProductMetadata GetProductLocalizedData(string productName)
        {
            return null;
        }
    }

    public class IAPProduct
    {
        public string Name { get; internal set; }

        public string Id { get; internal set; }

        public string Price { get; internal set; }
    }
}
