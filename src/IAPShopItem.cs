using System;
using UnityEngine;
using EasyMobile;

[Serializable()]
/**
 * Внутреннее предложение
 */
public class IAPShopItem
{
    /// <summary>
    /// In GiveToPlayer, NoAds and DoubleGold have fixed effects, while None and WatchAds both grant
    /// Item.
    /// </summary>
    public enum IAPSpecialItem
    {
        None,
        DoubleGold,
        NoAds,
        WatchAds,
    }

    /**
     * Название внутреннего предложения. Id в магазине iTunes/Google Play/другом.
     */
    public string Name;

    /**
     * Описание внутреннего предложения. Отображается под его названием. Лучше вместо Name
     */
    public string Description;


    /**
     * Стандартный спрайт фона плашки предложения.
     */
    public Sprite Background;

    /**
     * Стандартный спрайт иконки предложения.
     */
    public Sprite Icon;

    /**
     * Называет особое внутриигровое предложение (объявить предмет здесь)
     **/
    public IAPSpecialItem SpecialItemName;

    public string SpecialItemText;

    /**
     * Внутриигровой предмет стандартного внутреннего предложения
     */
    public ItemConfiguration Item;

    /**
     * Значение внутриигровой стоимости в строковом формате. Берётся из игры.
     */
    public string MoneyValue => GameManager.GetProductLocalizedString(Name);

    /// <summary>
    /// The price values are looked up by Name on every read, so Name must be the store product id.
    /// </summary>
    public decimal MoneyDecimal => GameManager.GetProductLocalizedPrice(Name);


    public string MoneyCurrency => GameManager.GetProductCurrency(Name);

    /**
     * Если true, то внутренне предложение отображается как распродажа.
     */
    public bool OnSale;

    /**
     * Порядок отображения.
     */
    public int Order;

    //Выдаёт игроку товар
    public void GiveToPlayer()
    {
        // None and WatchAds grant Item with false, so Item must be set for them.
        if (SpecialItemName == IAPSpecialItem.None)
        {
            Item.GiveToPlayer(false);
        }
        else if (SpecialItemName == IAPSpecialItem.NoAds)
        {
            // Sets both the ads-removed flag and the purchased flag; IsActual reads the purchased
            // flag to hide this item.
            Singleton<StatisticsManager>.Instance.AdsRemoved = true;
            Singleton<StatisticsManager>.Instance.IsNoAdsPurchased = true;
            Singleton<Player>.Instance.AddGold(15000);
            GameManager.Instance.AddNewCharacter("z_pirat");
            GameManager.Instance.AddNewCharacter("z_baseballer");
            SoundManager.Instance.PlayEffect(SoundManager.Effects.RewardCharacter);
            SoundManager.Instance.PlayEffect(SoundManager.Effects.RewardGold);
        }
        else if (SpecialItemName == IAPSpecialItem.DoubleGold)
        {
            Singleton<Player>.Instance.DoubleGold = true;
            // Matches left comes from GameSettings.DoubleGoldMatches, not
            // ShopSettings.DoubleGoldMatches.
            Singleton<Player>.Instance.DoubleGoldMatchesLeft = GameManager.Instance.Config.GameSettings.DoubleGoldMatches;
        }
        else
            Item.GiveToPlayer(false);
    }

    /// <summary>
    /// Only NoAds can stop being actual, once purchased; every other item is always actual.
    /// </summary>
    public bool IsActual()
    {
        switch (SpecialItemName)
        {
            case IAPSpecialItem.NoAds:
                return !Singleton<StatisticsManager>.Instance.IsNoAdsPurchased;
        }

        return true;
    }

    public void Restore()
    {
        // Plain items (None) are never re-granted here; only owned special items are.
        if (SpecialItemName != IAPSpecialItem.None)
        {
            if (InAppPurchasing.IsProductOwned(Name))
            {
                GiveToPlayer();
            }
        }
    }
}
