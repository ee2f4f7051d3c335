/*
 * A popup that sells one in-app product. A successful purchase turns on the player's DoubleGold
 * flag. The price label comes from the store, with fallbacks when no localized price is known.
 * Purchase results are handled only while the popup is enabled, and both success and failure
 * destroy the popup.
 */
using UnityEngine;
using EasyMobile;
using UnityEngine.UI;

public class RemoveAdsPopup : MonoBehaviour
{
    public Text BuyButtonText;
    public Button BuyButton;

    /// <summary>
    /// The in-app product id used for the price lookup, the purchase call and the analytics name.
    /// </summary>
    public string ProductName = "double_gold";

    public void ShowPopup()
    {
        var localizedPriceString = GameManager.GetProductLocalizedString(ProductName);
        // An empty string means the store gave no localized price. The fallback text then depends
        // on whether the device has network access. When a price is found, the button's
        // interactable state is left unchanged.
        if (localizedPriceString != string.Empty)
        {
            BuyButtonText.text = localizedPriceString;
        }
        else
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                BuyButtonText.text = "Buy".Localized();
                BuyButton.interactable = true;
            }
            else
            {
                BuyButtonText.text = "Not Available".Localized();
                BuyButton.interactable = false;
            }
        }
    }

    void OnEnable()
    {
        // These subscriptions are removed in OnDisable, which also runs when ClosePopup destroys
        // the object.
        InAppPurchasing.PurchaseCompleted += PurchaseCompletedHandler;
        InAppPurchasing.PurchaseFailed += PurchaseFailedHandler;
    }

    void OnDisable()
    {
        InAppPurchasing.PurchaseCompleted -= PurchaseCompletedHandler;
        InAppPurchasing.PurchaseFailed -= PurchaseFailedHandler;
    }

    void OnIAPFailed()
    {
        Debug.Log(">> IAP Failed");
        // The init handlers remove themselves, so each BuyUpgrade attempt gets exactly one result.
        InAppPurchasing.InitializeSucceeded -= OnIAPSucceeded;
        InAppPurchasing.InitializeFailed -= OnIAPFailed;
        GameManager.Instance.CloseMessages();
        GameManager.Instance.ShowMessage("Purchase Error".Localized(), "Couldn't connect to IAP Service. Please try again later.".Localized(), true);
    }

    void OnIAPSucceeded()
    {
        Debug.Log(">> IAP Succeeded");
        InAppPurchasing.InitializeSucceeded -= OnIAPSucceeded;
        InAppPurchasing.InitializeFailed -= OnIAPFailed;
        GameManager.Instance.CloseMessages();
        // Initialization succeeded, so the purchase that BuyUpgrade postponed is started now.
        InAppPurchasing.Purchase(ProductName);
    }

    void PurchaseCompletedHandler(IAPProduct product)
    {
        Debug.Log(">> Purchase completed");
        GameManager.Instance.CloseMessages();
        var iapProduct = InAppPurchasing.GetProduct(product.Name);
        AnalyticsManager.Instance.BuyEvent(new BuyEventParams
        {
            BuyType = BuyType.Money,
            Place = "remove ads",
            ProductName = ProductName,
            Cost = (double)iapProduct.metadata.localizedPrice,
            Product = iapProduct
        });
        // The flag is set after the analytics event. The popup then destroys itself.
        Player.Instance.DoubleGold = true;
        SoundManager.Instance.PlayEffect(SoundManager.Effects.Purchase);
        ClosePopup();
    }

    void PurchaseFailedHandler(IAPProduct product)
    {
        Debug.Log(">> Purchase failed");
        GameManager.Instance.CloseMessages();
        ClosePopup();
    }
    public void BuyUpgrade()
    {
        Debug.Log(">> Buying upgrade");
        if (!InAppPurchasing.IsInitialized())
        {
            Debug.Log("IAP is not initialized");
            GameManager.Instance.ShowMessage("Please wait".Localized(), "Connecting to IAP Service".Localized());
            // The handlers are subscribed before InitializePurchasing is called, so its result can
            // reach them.
            InAppPurchasing.InitializeSucceeded += OnIAPSucceeded;
            InAppPurchasing.InitializeFailed += OnIAPFailed;
            InAppPurchasing.InitializePurchasing();
        }
        else
        {
            // The wait message stays up until CloseMessages runs in the purchase handlers.
            GameManager.Instance.ShowMessage("Please wait".Localized(), "Connecting to IAP Service".Localized());
            InAppPurchasing.Purchase(ProductName);
        }
    }



    public void ClosePopup()
    {
        Destroy(gameObject);
    }
}
