/*
 * Holds the shop catalog and runs a single active-deal rotation. The chosen deal's name and start
 * time are stored in CustomPlayerPrefs. GetCurrentDeal expires a deal or picks a new one, and
 * IncreaseBattleCount feeds every deal's battle counter only while no deal is running. Name
 * lookups return the first match or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu()]
public class ShopSettings : ScriptableObject
{
    public Deal GetDealByName(string name)
    {
        foreach (var i in Deals)
        {
            if (i.Name == name)
            {
                return i;
            }
        }

        return null;
    }

    public SubscriptionItem GetSubscriptionItemByName(string name)
    {
        foreach (var subscriptionItem in SubscriptionItems)
        {
            if (subscriptionItem.Name == name)
            {
                return subscriptionItem;
            }
        }

        return null;
    }

    public SubscriptionItem GetSubscriptionItemById(string id)
    {
        foreach (var subscriptionItem in SubscriptionItems)
        {
            if (subscriptionItem.Id == id)
            {
                return subscriptionItem;
            }
        }

        return null;
    }

    public IAPShopItem GetShopItemByName(string name)
    {
        foreach (var iapShopItem in IAPItems)
        {
            if (iapShopItem.Name == name)
            {
                return iapShopItem;
            }
        }

        return null;
    }

    public int DoubleGoldBattles()
    {
        // Uses the same key pattern as Deal.BattleCount, so this is the counter a deal named
        // DoubleGold would use.
        return CustomPlayerPrefs.GetInt("Deal_DoubleGold_Battles", 0);
    }

    public void ClearDoubleGoldBattles()
    {
        CustomPlayerPrefs.SetInt("Deal_DoubleGold_Battles", 0);
    }

    public void IncreaseBattleCount()
    {
        // no_suggest keeps this check from starting a new deal, though it still clears an expired
        // one.
        if (GetCurrentDeal(true) == null)
        {
            Debug.Log("Adding battles to deals");
            foreach (var deal in Deals)
            {
                deal.AddBattle();
            }

            CustomPlayerPrefs.SetInt("Deal_DoubleGold_Battles", DoubleGoldBattles() + 1);
        }
        else
        {
            Debug.Log("Deal is active, not adding battle");
        }
    }

    public Deal GetCurrentDeal(bool no_suggest = false)
    {
        var currentDealName = CustomPlayerPrefs.GetString("current_deal", string.Empty);
        var currentDealStart = CustomPlayerPrefs.GetDateTime("current_deal_start", DateTime.MinValue);

        if (currentDealName != string.Empty)
        {
            var currentDeal = GetDealByName(currentDealName);
            // Duration is in seconds: a 3600-second deal started 3000 seconds ago stays active,
            // and at 3600 seconds it expires here.
            var isActive = currentDeal != null && (DateTime.Now - currentDealStart).TotalSeconds < currentDeal.Duration;

            if (isActive)
            {
                return currentDeal;
            }

            // Expired or unknown deals are wiped and saved so later calls do not see them.
            CustomPlayerPrefs.SetString("current_deal", string.Empty);
            CustomPlayerPrefs.SetDateTime("current_deal_start", DateTime.MinValue);
            CustomPlayerPrefs.Save();
        }

        if (no_suggest)
        {
            // Callers passing true get null here without any deal being chosen.
            return null;
        }

        var availableDeals = new List<Deal>();
        foreach (var deal in Deals)
        {
            if (deal.AvailableToPlayer)
            {
                availableDeals.Add(deal);
            }
        }

        if (availableDeals.Count > 0)
        {
            // One available deal is chosen uniformly, its start time is stored, and its battle
            // count is reset, so it must earn MinMatches again before it can return.
            var chosenDeal = availableDeals[UnityEngine.Random.Range(0, availableDeals.Count)];
            CustomPlayerPrefs.SetString("current_deal", chosenDeal.Name);
            CustomPlayerPrefs.SetDateTime("current_deal_start", DateTime.Now);
            CustomPlayerPrefs.Save();
            chosenDeal.ClearBattles();
            return chosenDeal;
        }

        return null;
    }

    public ShopBundle Bundle;
    public Upgrade[] Upgrades;

    public Deal[] Deals;
    public IAPShopItem[] IAPItems;
    public SubscriptionItem[] SubscriptionItems;

    public int DoubleGoldMatches = 10;
}
