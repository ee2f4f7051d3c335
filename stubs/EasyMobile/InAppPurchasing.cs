// Stand-in for EasyMobile's in-app purchasing: a store of registered products that answers unpaid.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Purchasing;

namespace EasyMobile
{
    public static class InAppPurchasing
    {
        private static readonly List<IAPProduct> _products = new List<IAPProduct>();
        private static bool _initialized;
        // Only what a test's own call completed; the store itself sells nothing.
        private static readonly HashSet<string> _owned = new HashSet<string>();

        public static event Action InitializeSucceeded;
        public static event Action InitializeFailed;
        public static event Action<IAPProduct> PurchaseCompleted;
        public static event Action<IAPProduct> PurchaseFailed;
        public static event Action RestoreCompleted;
        public static event Action RestoreFailed;

        // Host side: a product of the store, with its price; registering a name again replaces it.
        public static void AddProduct(string name, string id, decimal price, string isoCurrencyCode = "USD")
        {
            string amount = price.ToString("0.00", CultureInfo.InvariantCulture);
            _products.RemoveAll(p => p.Name == name);
            Product storeProduct = new Product
            {
                definition = new ProductDefinition { id = id },
                metadata = new ProductMetadata
                {
                    localizedPrice = price,
                    localizedPriceString = isoCurrencyCode == "USD" ? "$" + amount : amount + " " + isoCurrencyCode,
                    isoCurrencyCode = isoCurrencyCode
                }
            };
            _products.Add(new IAPProduct { Name = name, Id = id, Price = amount, StoreProduct = storeProduct });
        }

        // Host side, for a test's own call only: raises PurchaseCompleted for that product, once.
        public static void CompletePurchase(string productName)
        {
            Debug.Log("InAppPurchasing: purchase of " + productName + " completed by the test");
            _owned.Add(productName);
            PurchaseCompleted?.Invoke(GetIAPProductByName(productName));
        }

        // Host side: a new run of the app starts with no products, no handlers and no store.
        internal static void Reset()
        {
            _products.Clear();
            _owned.Clear();
            _initialized = false;
            InitializeSucceeded = InitializeFailed = null;
            PurchaseCompleted = PurchaseFailed = null;
            RestoreCompleted = RestoreFailed = null;
        }

        // The store is reachable whenever the network is.
        public static void InitializePurchasing()
        {
            _initialized = Application.internetReachability != NetworkReachability.NotReachable;
            Debug.Log("InAppPurchasing.InitializePurchasing: " + (_initialized ? "succeeded" : "failed"));
            if (_initialized)
                InitializeSucceeded?.Invoke();
            else
                InitializeFailed?.Invoke();
        }

        public static bool IsInitialized()
        {
            return _initialized;
        }

        // Nobody pays here: every purchase fails.
        public static void Purchase(string productName)
        {
            Debug.Log("InAppPurchasing.Purchase " + productName + ": not paid");
            PurchaseFailed?.Invoke(GetIAPProductByName(productName));
        }

        public static void PurchaseWithId(string productId)
        {
            Purchase(GetIAPProductById(productId)?.Name);
        }

        public static void RestorePurchases()
        {
            Debug.Log("InAppPurchasing.RestorePurchases: nothing to restore");
            RestoreCompleted?.Invoke();
        }

        public static bool IsProductOwned(string productName)
        {
            return _owned.Contains(productName);
        }

        public static IAPProduct GetIAPProductByName(string productName)
        {
            return _products.Find(p => p.Name == productName);
        }

        public static IAPProduct GetIAPProductById(string productId)
        {
            return _products.Find(p => p.Id == productId);
        }

        // The store's own product data exists only once the store is initialized.
        public static Product GetProduct(string productName)
        {
            return _initialized ? GetIAPProductByName(productName)?.StoreProduct : null;
        }

        public static ProductMetadata GetProductLocalizedData(string productName)
        {
            return GetProduct(productName)?.metadata;
        }
    }

    public class IAPProduct
    {
        public string Name { get; internal set; }

        public string Id { get; internal set; }

        public string Price { get; internal set; }

        internal Product StoreProduct { get; set; }
    }
}
