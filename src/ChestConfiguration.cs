/*
 * Describes one timed chest: its reward table, its cooldown and a boost lock counter. All timing
 * and lock state is kept in CustomPlayerPrefs under keys built from Name. ChestOpened starts the
 * cooldown, ChestAvailable checks it, and ResetChest makes the chest open at once.
 */
using System;
using System.Collections.Generic;
using SubjectNerd.Utilities;
using UnityEngine;

[Serializable]
public class ChestConfiguration
{
    public string Name;

    public bool Enabled;

    [Reorderable] public ChestItemConfiguration[] Items;

    public int Timer = 900;

    public List<ItemConfiguration> GetItems()
    {
        List<ItemConfiguration> items = new List<ItemConfiguration>();

        ItemConfiguration chosenOne = null;

        float totalProbabilities = 0;

        foreach (var item in Items)
        {
            totalProbabilities += item.Probability;
        }

        // Weighted pick: with weights 1 and 3 the total is 4; a roll of 2.5 passes the first
        // running sum of 1 and stops at 4, choosing the second entry.
        totalProbabilities = UnityEngine.Random.Range(0, totalProbabilities);

        float cumulativeProbabilities = 0;

        foreach (var item in Items)
        {
            cumulativeProbabilities += item.Probability;

            if (totalProbabilities <= cumulativeProbabilities)
            {
                chosenOne = item.Item;
                break;
            }
        }

        // Entries that share the winner's ItemConfiguration by reference are dropped, and the
        // winner is inserted at index 0 after Shuffle so it stays first.
        foreach (var item in Items)
        {
            if (item.Item != chosenOne)
            {
                items.Add(item.Item);
            }
        }

        items.Shuffle();
        items.Insert(0, chosenOne);

        foreach (var i in items)
        {
            i.CheckPlayer();
        }

        return items;
    }

    protected string GetChestName(string Postfix = "")
    {
        // Name Gold gives Chest_Gold, and with postfix Lock gives Chest_GoldLock.
        return $"Chest_{Name}{Postfix}";
    }

    public DateTime NextChestDateTime()
    {
        // With no stored time the result is DateTime.MinValue, so a chest that was never opened is
        // available.
        return CustomPlayerPrefs.GetDateTime(GetChestName(), DateTime.MinValue);
    }

    public TimeSpan TimeToChest()
    {
        var target = NextChestDateTime();
        var now = DateTime.Now;

        return target - now;
    }

    public void ResetChest()
    {
        // Setting the time two cooldowns in the past makes ChestAvailable true immediately; a
        // BonusContainer in the scene is also told to reset.
        CustomPlayerPrefs.SetDateTime(GetChestName(), DateTime.Now - TimeSpan.FromSeconds(2 * Timer));
        BonusContainer cont = GameObject.FindObjectOfType<BonusContainer>();
        if (cont != null)
        {
            cont.ResetChest();
        }
    }

    public bool ChestAvailable()
    {
        var time = TimeToChest();

        return time.TotalSeconds <= 0;
    }

    public void ChestOpened()
    {
        CustomPlayerPrefs.SetDateTime(GetChestName(), DateTime.Now + TimeSpan.FromSeconds(Timer));
    }

    public void BoostChestLock()
    {
        // The lock starts at 2 and each knock subtracts one, so two knocks unlock it.
        CustomPlayerPrefs.SetInt(GetChestName("Lock"), 2);
    }

    public void BoostChestKnock()
    {
        CustomPlayerPrefs.SetInt(GetChestName("Lock"), CustomPlayerPrefs.GetInt(GetChestName("Lock")) - 1);
    }

    public void BoostChestUnlock()
    {
        CustomPlayerPrefs.SetInt(GetChestName("Lock"), 0);
    }

    public bool IsBoostChestUnlock()
    {
        return CustomPlayerPrefs.GetInt(GetChestName("Lock")) <= 0;
    }
}
