/*
 * Subscription entry whose prices come from the IAP product found by Id, queried by that product's
 * Name.
 */
using System;
using EasyMobile;
using UnityEngine;

[Serializable]
public class SubscriptionItem
{
    public string Name;
    public string Id;

    public decimal MoneyDecimal => GameManager.GetProductLocalizedPrice(InAppPurchasing.GetIAPProductById(Id).Name);

    public string MoneyLocalizedString => GameManager.GetProductLocalizedString(InAppPurchasing.GetIAPProductById(Id).Name);
}
