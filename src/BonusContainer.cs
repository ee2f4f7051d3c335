/*
 * Each physics step, picks exactly one bonus control to show for the chest named by ChestName. The
 * daily reward wins if it is ready, then the chest if it is ready, then a running deal with its
 * countdown. Otherwise a wait button counts down to whichever of chest or daily comes sooner.
 * Format strings are localized on Start and again on every enable. Buttons are toggled only when
 * their wanted state differs from the current one.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class BonusContainer : MonoBehaviour
{
    public string ChestName;
    public Text WaitText;
    public GameObject WaitButton;
    public GameObject GetChestButton;
    public GameObject GetDailyButton;
    public GameObject GetDealButton;
    public GameObject WaitWarningMark;
    public Text GetDealButtonText;

    /// <summary>
    /// English formats used until Start localizes them. Each takes hours, minutes and seconds,
    /// padded to two digits.
    /// </summary>
    string _dealFormat = "Deal ends in\n{0:00}:{1:00}:{2:00}";
    string _chestFormat = "{0:00}:{1:00}:{2:00}\n to Chest";
    string _dailyFormat = "{0:00}:{1:00}:{2:00}\n to Daily";

    void Start()
    {
        _dealFormat = "Deal ends in\n{0:00}:{1:00}:{2:00}".Localized();
        _chestFormat = "{0:00}:{1:00}:{2:00}\n to Chest".Localized();
        _dailyFormat = "{0:00}:{1:00}:{2:00}\n to Daily".Localized();
    }

    void OnEnable()
    {
        _dealFormat = "Deal ends in\n{0:00}:{1:00}:{2:00}".Localized();
        _chestFormat = "{0:00}:{1:00}:{2:00}\n to Chest".Localized();
        _dailyFormat = "{0:00}:{1:00}:{2:00}\n to Daily".Localized();
    }

    public void ResetDaily()
    {
        GetDailyButton.GetComponent<DailyButton>().Reset();
    }

    public void ResetChest()
    {
        GetChestButton.GetComponent<ChestButton>().Reset();
    }

    public void Reset()
    {
        ResetDaily();
        ResetChest();
    }

    void FixedUpdate()
    {
        TimeSpan timeToChest = Singleton<GameManager>.Instance.Config.ChestAndDaily.GetChest(ChestName).TimeToChest();
        TimeSpan timeToDaily = Singleton<GameManager>.Instance.Config.ChestAndDaily.Daily.TimeToDaily();
        var isBoostUnlocked = Singleton<GameManager>.Instance.Config.ChestAndDaily.GetChest(ChestName).IsBoostChestUnlock();
        Deal deal = Singleton<GameManager>.Instance.Config.Shop.GetCurrentDeal(true);
        bool wait = false;
        bool getDaily = false;
        bool getChest = false;
        bool getDeal = false;

        // A negative remaining time means that reward is ready; daily takes priority over chest,
        // and chest over deal.
        if (timeToDaily.TotalSeconds < 0)
        {
            getDaily = true;
        }
        else if (timeToChest.TotalSeconds < 0)
        {
            getChest = true;
        }
        else if (deal != null && deal.TimeToEnd().TotalSeconds > 0)
        {
            getDeal = true;
            TimeSpan timeToDeal = deal.TimeToEnd();
            GetDealButtonText.text = string.Format(_dealFormat, timeToDeal.Hours, timeToDeal.Minutes, timeToDeal.Seconds);
        }
        else
        {
            // Example: 30 minutes to the chest and 2 hours to daily shows the chest countdown;
            // equal times show the daily one.
            if (timeToChest.TotalSeconds < timeToDaily.TotalSeconds)
            {
                wait = true;
                // Only the Hours, Minutes and Seconds parts of the TimeSpan are printed, so a wait
                // of 1 day and 2 hours reads 02:00:00.
                WaitText.text = string.Format(_chestFormat, timeToChest.Hours, timeToChest.Minutes, timeToChest.Seconds);
            }
            else
            {
                wait = true;
                WaitText.text = string.Format(_dailyFormat, timeToDaily.Hours, timeToDaily.Minutes, timeToDaily.Seconds);
            }
        }

        // Checking activeInHierarchy first avoids calling SetActive on every step when nothing
        // changed.
        if (getDaily != GetDailyButton.gameObject.activeInHierarchy)
        {
            GetDailyButton.SetActive(getDaily);
        }

        if (getChest != GetChestButton.gameObject.activeInHierarchy)
        {
            GetChestButton.SetActive(getChest);
        }

        if (wait != WaitButton.gameObject.activeInHierarchy)
        {
            WaitButton.gameObject.SetActive(wait);
        }

        if (getDeal != GetDealButton.gameObject.activeInHierarchy)
        {
            GetDealButton.SetActive(getDeal);
        }

        // The warning mark and the wait button's Button component are switched together, and only
        // when the mark's state differs from whether the boost is unlocked.
        if (isBoostUnlocked != WaitWarningMark.gameObject.activeInHierarchy)
        {
            WaitWarningMark.gameObject.SetActive(isBoostUnlocked);
            WaitButton.GetComponent<Button>().enabled = isBoostUnlocked;
        }
    }
}
