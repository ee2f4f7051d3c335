using EasyMobile;
using UnityEngine;

/// <summary>
/// A character asset. Name is its identity: the store product id and the key of its unlock
/// progress, which is saved per character rather than in the asset.
/// </summary>
[CreateAssetMenu()]
public class CharacterData : ScriptableObject
{
    public string Name;
    public string Title;
    public string Group;
    public bool Enabled = true;

    public GameObject CharacterPrefab;
    public Sprite Icon;
    public Sprite GameIcon;
    public int Health = 100;
    public WeaponData WeaponData;
    public WeaponData FatalityWeaponData;
    public GameObject HitEffect;
    public GameObject StickEffect;

    public AudioClip GreetingSound;
    public AudioClip HurtSound;
    public AudioClip DeathSound;

    [Header("Unlock")]
    public CharacterOpenType OpenType;
    /// <summary>
    /// Ads to watch, friends to invite or posts to share, as OpenType says.
    /// </summary>
    public int OpenTypeValue;
    public int GoldValue;
    public bool CanBeBoughtWithMoney;

    /// <summary>
    /// Saved once bought or given; a subscription character is also open while the membership runs.
    /// </summary>
    public bool Opened
    {
        get { return CustomPlayerPrefs.GetBool(Key("Opened")) || IsOpenBySubscription() && StatisticsManager.Instance.IsDiamondMembershipSubscribed; }
        set { CustomPlayerPrefs.SetBool(Key("Opened"), value); }
    }

    public int AdsWatched
    {
        get { return CustomPlayerPrefs.GetInt(Key("AdsWatched")); }
        set { CustomPlayerPrefs.SetInt(Key("AdsWatched"), value); }
    }

    public int FriendsInvited
    {
        get { return CustomPlayerPrefs.GetInt(Key("FriendsInvited")); }
        set { CustomPlayerPrefs.SetInt(Key("FriendsInvited"), value); }
    }

    public int Shares
    {
        get { return CustomPlayerPrefs.GetInt(Key("Shares")); }
        set { CustomPlayerPrefs.SetInt(Key("Shares"), value); }
    }

    /// <summary>
    /// The store's price of this character, or an empty string while the store knows none.
    /// </summary>
    public string MoneyValue
    {
        get { return GameManager.GetProductLocalizedString(Name); }
    }

    string Key(string field)
    {
        return $"Character_{Name}_{field}";
    }

    public bool CanBeBoughtWithGold()
    {
        return OpenType == CharacterOpenType.Gold && Singleton<Player>.Instance.Gold >= GoldValue;
    }

    public bool IsOpenBySubscription()
    {
        return OpenType == CharacterOpenType.Subscription;
    }

    /// <summary>
    /// The label of the gold button: the price in gold or money, or how else the character opens.
    /// </summary>
    public string OpenTypeAsString()
    {
        switch (OpenType)
        {
            case CharacterOpenType.Gold:
                return GoldValue.ToString();
            case CharacterOpenType.MoneyOnly:
                return MoneyValue;
            case CharacterOpenType.ChestOnly:
                return "Chest only".Localized();
            case CharacterOpenType.DailyOnly:
                return "Daily only".Localized();
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Restoring purchases opens the character again when the store says its product is owned.
    /// </summary>
    public void Restore()
    {
        if (InAppPurchasing.IsProductOwned(Name))
        {
            Opened = true;
        }
    }
}
