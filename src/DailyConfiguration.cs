/*
 * Tracks a cycling daily reward. The day index and the next claim time live in CustomPlayerPrefs;
 * ClaimReward advances the index and pushes the claim time to the next midnight, and
 * DailyAvailable compares that time with now.
 */
using System;
using UnityEngine;

[Serializable]
public class DailyConfiguration
{
    public ItemConfiguration[] Days;

    public int Timer = 3600;

    public int CurrentDay
    {
        get { return CustomPlayerPrefs.GetInt("DailyCurrentDay", 0); }
    }

    public bool IsAlreadyUnlockDailyNextDay
    {
        get { return CustomPlayerPrefs.GetBool("IsAlreadyUnlockDailyNextDay", false); }
        set { CustomPlayerPrefs.SetBool("IsAlreadyUnlockDailyNextDay", value); }
    }

    public bool IsAvailableUnlockNextDay
    {
        get
        {
            var nextPrizeDateTime = CustomPlayerPrefs.GetDateTime("DailyUnlockNextDayDateTime", DateTime.Now);
            // Compares with midnight of the stored day; with nothing stored that is today's
            // midnight, so the result is true.
            return DateTime.Now >= nextPrizeDateTime.Date;
        }
    }

    public void ResetDailyUnlockNextDay()
    {
        var nextPrizeDateTime = CustomPlayerPrefs.GetDateTime("Daily", DateTime.Today - TimeSpan.FromDays(1));
        CustomPlayerPrefs.SetDateTime("DailyUnlockNextDayDateTime", nextPrizeDateTime - TimeSpan.FromDays(1));
    }

    public void DisableDailyUnlockNextDay()
    {
        // Sets the unlock time to the next claim time, so the next-day unlock waits until then.
        CustomPlayerPrefs.SetDateTime("DailyUnlockNextDayDateTime", CustomPlayerPrefs.GetDateTime("Daily", DateTime.Now));
    }

    public bool IsLastDay()
    {
        return CurrentDay >= Days.Length - 1;
    }

    public void NextDay()
    {
        // Wraps after the last entry: with seven days, index 6 goes back to 0.
        CustomPlayerPrefs.SetInt("DailyCurrentDay", IsLastDay() ? 0 : CurrentDay + 1);
    }

    public void ClaimReward()
    {
        NextDay();
        CustomPlayerPrefs.SetDateTime("Daily", DateTime.Today + TimeSpan.FromDays(1));
    }

    public ItemConfiguration CurrentPrize()
    {
        return Days[CurrentDay];
    }

    public DateTime NextPrizeDateTime()
    {
        // The default of yesterday makes the first reward claimable at once.
        return CustomPlayerPrefs.GetDateTime("Daily", DateTime.Today - TimeSpan.FromDays(1));
    }

    public TimeSpan TimeToDaily()
    {
        var target = NextPrizeDateTime();
        var now = DateTime.Now;

        return target - now;
    }

    public bool DailyAvailable()
    {
        var time = TimeToDaily();

        return time.TotalSeconds <= 0;
    }

    public void ResetDaily()
    {
        var nextPrizeDateTime = CustomPlayerPrefs.GetDateTime("Daily", DateTime.Today - TimeSpan.FromDays(1));
        // After a claim this moves the next midnight back to today's, making the reward available
        // now.
        CustomPlayerPrefs.SetDateTime("Daily", nextPrizeDateTime - TimeSpan.FromDays(1));
    }
}
