using System;
using EasyMobile;
using UnityEngine;

[Serializable]
public class Upgrade
{
    public string Name;
    public UpgradeType UpgradeType;
}

[Serializable]
/**
 * Определение предложения магазина
 */
public class Deal
{
    //Включенно\отключено, показывать\нет.
    public bool Enabled;

    //Название в коде
    public string Name;

    //Название таба, ->Локализуется
    public string Title;

    //Картинка таба и внутреннего предложения
    public Sprite Image;

    //Что именно улучшат тут?
    public Upgrade UpgradeType;

    //Что получает покупатель? (можно объявить любое количество наград, в том числе и 0)
    public ItemConfiguration[] Rewards;

    //Доступно всем или только тем, кто хотя бы один раз покупал
    public bool OnlyForBuyers;
    /// <summary>
    /// Mirror of OnlyForBuyers: hides the deal from anyone who has bought before.
    /// </summary>
    public bool OnlyForNotBuyers;

    //Удаляет ли просмотр рекламы
    public bool RemovesAds;

    //Требует ли спец попапа
    public GameObject SpecialPopup;

    //Длительность в секундах, за которое предложение снимается с показа. Отсчёт идёт не со старта приложения, а со старта предложения. Проверять всегда IsCurrent.
    public int Duration;

    //Минимальное количество матчей для активации окна.
    public int MinMatches = 1;


    //Истина, если предложение действительно
    public bool IsCurrent => CustomPlayerPrefs.GetString("current_deal", string.Empty)
                             == Name && (DateTime.Now - CustomPlayerPrefs.GetDateTime("current_deal_start", DateTime.MinValue)).TotalSeconds <= Duration;

    //Последняя активная игра и накоплены матчи на продажу предложения
    public bool AvailableToPlayer
    {
        // Checks in order: enabled, the buyer filters, then whether battles counted for this deal
        // have reached MinMatches.
        get
        {
            if (!Enabled)
            {
                return false;
            }

            if (OnlyForBuyers && Singleton<Player>.Instance.Buyer == false)
            {
                return false;
            }

            if (OnlyForNotBuyers && Singleton<Player>.Instance.Buyer == true)
            {
                return false;
            }

            if (BattleCount() < MinMatches)
            {
                return false;
            }

            return true;
        }
    }

    //Даётся игроку, когда предложение куплено
    public void GiveToPlayer()
    {
        foreach (var i in Rewards)
        {
            i.CheckPlayer();
            i.GiveToPlayer(true);
        }

        if (RemovesAds)
        {
            Singleton<StatisticsManager>.Instance.AdsRemoved = true;
        }

        // Resets the match count, so the deal must reach MinMatches again before it can be
        // offered.
        ClearBattles();
    }

    //Время до завершения предложения
    public TimeSpan TimeToEnd()
    {
        if (!IsCurrent)
        {
            // Returns zero, not a negative span, when this deal is not the stored current one or
            // has run out.
            return new TimeSpan(0, 0, 0);
        }

        // End time is the stored start plus Duration. Example: a deal started at 10:00 with
        // Duration 3600 ends at 11:00.
        var dt = CustomPlayerPrefs.GetDateTime("current_deal_start", DateTime.MinValue).AddSeconds(Duration);
        return dt - DateTime.Now;
    }

    public void AddBattle()
    {
        // The key is Deal_<Name>_Battles, so deal names must differ from one another.
        CustomPlayerPrefs.SetInt($"Deal_{Name}_Battles", BattleCount() + 1);
    }

    public void ClearBattles()
    {
        CustomPlayerPrefs.SetInt($"Deal_{Name}_Battles", 0);
    }

    public int BattleCount()
    {
        return CustomPlayerPrefs.GetInt($"Deal_{Name}_Battles");
    }

    public void Restore()
    {
        // The deal's Name doubles as the store product name for this ownership check.
        if (InAppPurchasing.IsProductOwned(Name))
        {
            GiveToPlayer();
        }
    }
}
