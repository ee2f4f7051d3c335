using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A reward: gold (Value), a character of a group or by name (Name), or a chest (Name). CheckPlayer
/// resolves what the player really gets, which the Real and Game members then show.
/// </summary>
[Serializable]
public class ItemConfiguration
{
    public ItemType ItemType;
    /// <summary>
    /// The gold amount; a character item pays it instead once every character it names is open.
    /// </summary>
    public int Value;
    public string Name;
    public Sprite Icon;

    public ItemType RealItemType { get; private set; }
    public string RealName { get; private set; }
    public bool OnlyGold { get; private set; }
    public Sprite GameIcon { get; private set; }
    public string GameTitle { get; private set; }

    [NonSerialized]
    bool _checked;

    /// <summary>
    /// A character item picks a random closed character of its group; with none left it becomes
    /// Value gold.
    /// </summary>
    public void CheckPlayer()
    {
        _checked = true;
        RealItemType = ItemType;
        RealName = Name;
        OnlyGold = false;
        GameIcon = Icon;
        GameTitle = ItemType == ItemType.Chest ? Name.Localized() : string.Format("x {0}", Value);

        if (ItemType == ItemType.Character)
        {
            List<CharacterData> closed = Singleton<GameManager>.Instance.Config.GameSettings.GetCharacterGroup(Name, true);
            if (closed.Count > 0)
            {
                RealName = closed[0].Name;
                GameIcon = closed[0].GameIcon;
                GameTitle = closed[0].Title == string.Empty ? closed[0].Name : closed[0].Title.Localized();
            }
            else
            {
                OnlyGold = true;
                RealItemType = ItemType.Gold;
            }
        }
    }

    /// <summary>
    /// Grants what CheckPlayer resolved (resolving first if nobody did) and reports success to
    /// onDone. A true save saves the grant at once.
    /// </summary>
    public void GiveToPlayer(bool save, Action<bool> onDone = null)
    {
        if (!_checked)
        {
            CheckPlayer();
        }

        switch (RealItemType)
        {
            case ItemType.Gold:
                Singleton<Player>.Instance.AddGold(Value);
                break;
            case ItemType.Character:
                Singleton<GameManager>.Instance.AddNewCharacter(RealName);
                break;
            case ItemType.Chest:
                Singleton<GameManager>.Instance.ShowChestPopup(Name);
                break;
        }
        if (save)
        {
            CustomPlayerPrefs.Save();
        }
        if (onDone != null)
        {
            onDone(true);
        }
    }
}
