using System;
using EasyMobile;

/// <summary>
/// The player's gold, current character and purchase flags, all saved.
/// </summary>
public class Player : Singleton<Player>
{
    /// <summary>
    /// Raised with the new total and the change on every change of gold.
    /// </summary>
    public static event Action<int, int> OnGoldChanged = delegate {};

    private CharacterData _currentCharacter;

    public int Gold
    {
        get { return CustomPlayerPrefs.GetInt("Gold"); }
    }

    /// <summary>
    /// Saved by name; until one is chosen, the first character of GameSettings.
    /// </summary>
    public CharacterData CurrentCharacter
    {
        get
        {
            if (_currentCharacter == null)
            {
                GameSettings settings = Singleton<GameManager>.Instance.Config.GameSettings;
                _currentCharacter = settings.GetCharacter(CustomPlayerPrefs.GetString("CurrentCharacter")) ?? settings.Characters[0];
            }
            return _currentCharacter;
        }
        set
        {
            _currentCharacter = value;
            CustomPlayerPrefs.SetString("CurrentCharacter", value.Name);
        }
    }

    /// <summary>
    /// True once any store purchase has completed.
    /// </summary>
    public bool Buyer
    {
        get { return CustomPlayerPrefs.GetBool("Buyer"); }
        set { CustomPlayerPrefs.SetBool("Buyer", value); }
    }

    public bool DoubleGold
    {
        get { return CustomPlayerPrefs.GetBool("DoubleGold"); }
        set { CustomPlayerPrefs.SetBool("DoubleGold", value); }
    }

    public int DoubleGoldMatchesLeft
    {
        get { return CustomPlayerPrefs.GetInt("DoubleGoldMatchesLeft"); }
        set { CustomPlayerPrefs.SetInt("DoubleGoldMatchesLeft", value); }
    }

    private void OnEnable()
    {
        InAppPurchasing.PurchaseCompleted += PurchaseCompletedHandler;
    }

    private void OnDisable()
    {
        InAppPurchasing.PurchaseCompleted -= PurchaseCompletedHandler;
    }

    void PurchaseCompletedHandler(IAPProduct product)
    {
        Buyer = true;
    }

    /// <summary>
    /// A true save saves the new total at once.
    /// </summary>
    public void AddGold(int amount, bool save = false)
    {
        SetGold(Gold + amount, save);
    }

    public void RemoveGold(int amount)
    {
        SetGold(Gold - amount, false);
    }

    void SetGold(int gold, bool save)
    {
        int difference = gold - Gold;
        CustomPlayerPrefs.SetInt("Gold", gold, save);
        OnGoldChanged(gold, difference);
    }

    /// <summary>
    /// Back to a new player's state: no gold, no purchases, the first character.
    /// </summary>
    public void ClearProgress()
    {
        SetGold(0, false);
        Buyer = false;
        DoubleGold = false;
        DoubleGoldMatchesLeft = 0;
        CustomPlayerPrefs.DeleteKey("CurrentCharacter");
        _currentCharacter = null;
    }

    /// <summary>
    /// Restores the double gold that RemoveAdsPopup sells when the store says it is owned.
    /// </summary>
    public void Restore()
    {
        if (InAppPurchasing.IsProductOwned("double_gold"))
        {
            DoubleGold = true;
        }
    }
}
