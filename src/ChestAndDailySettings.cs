/*
 * Holds the chest list and the daily-reward setup. Chest resets and boost unlocks are passed on to
 * each ChestConfiguration, and chests are picked either uniformly at random or by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
/**
 * Chest & Daily Settings
 */
public class ChestAndDailySettings : ScriptableObject
{
    public List<ChestConfiguration> Chests;
    public DailyConfiguration Daily;

    public int MatchesForDaily = 1;

    public void ResetChests()
    {
        foreach (var i in Chests)
        {
            i.ResetChest();
        }
    }

    public void UnlockBoostChests()
    {
        foreach (var i in Chests)
        {
            i.BoostChestUnlock();
        }
    }

    public ChestConfiguration GetChestLevel()
    {
        return Chests[UnityEngine.Random.Range(0, Chests.Count)];
    }

    public ChestConfiguration GetChest(string name)
    {
        foreach (var i in Chests)
        {
            if (i.Name == name)
            {
                return i;
            }
        }

        // Unmatched names fall back to the first chest, so the list must not be empty.
        return Chests[0];
    }
}
