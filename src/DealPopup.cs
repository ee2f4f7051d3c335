/*
 * Shows one Deal in a popup and sells it through the EasyMobile store. ShowPopup must run before
 * anything else, because it stores the deal that Update, buying and the purchase handlers read.
 * Results arrive through shared store events, which the popup listens to only while it is enabled.
 * A completed purchase of this deal grants it and closes the popup.
 */
using System;
using System.Collections.Generic;
using EasyMobile;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers a shop deal.
/// </summary>
public class DealPopup : MonoBehaviour
{
    public Text Title;
    public Image Image;
    public Text RewardsText;
    public Text PriceText;
    public Text TimeLeftText;

    Deal _deal;

    public void ShowPopup(Deal deal)
    {
        _deal = deal;
        Title.text = deal.Title.Localized();
        Image.sprite = deal.Image;

        List<string> rewards = new List<string>();
        foreach (ItemConfiguration reward in deal.Rewards)
        {
            reward.CheckPlayer();
            rewards.Add(reward.GameTitle);
        }
        RewardsText.text = string.Join("\n", rewards);

        // The deal's name is its store product.
        string price = GameManager.GetProductLocalizedString(deal.Name);
        // The store gives an empty string while it knows no price, so the button falls back to a
        // plain Buy label.
        PriceText.text = price != string.Empty ? price : "Buy".Localized();
    }

    void OnEnable()
    {
        InAppPurchasing.PurchaseCompleted += PurchaseCompletedHandler;
        InAppPurchasing.PurchaseFailed += PurchaseFailedHandler;
    }

    void OnDisable()
    {
        InAppPurchasing.PurchaseCompleted -= PurchaseCompletedHandler;
        InAppPurchasing.PurchaseFailed -= PurchaseFailedHandler;
    }

    void Update()
    {
        TimeSpan left = _deal.TimeToEnd();
        // TotalHours is cast rather than using Hours, so a deal 26 h 5 m 9 s away shows 26:05:09
        // instead of wrapping to 02:05:09.
        TimeLeftText.text = string.Format("Deal ends in\n{0:00}:{1:00}:{2:00}".Localized(), (int)left.TotalHours, left.Minutes, left.Seconds);
    }

    public void OnClickBuy()
    {
        GameManager.Instance.ShowMessage("Please wait".Localized(), "Connecting to IAP Service".Localized(), true);
        InAppPurchasing.Purchase(_deal.Name);
    }

    void PurchaseCompletedHandler(IAPProduct product)
    {
        GameManager.Instance.CloseMessages();
        // The purchase events are shared, so another product's purchase is not this deal's.
        if (product.Name == _deal.Name)
        {
            _deal.GiveToPlayer();
            ClosePopup();
        }
    }

    void PurchaseFailedHandler(IAPProduct product)
    {
        GameManager.Instance.CloseMessages();
    }

    public void ClosePopup()
    {
        Destroy(gameObject);
    }
}
