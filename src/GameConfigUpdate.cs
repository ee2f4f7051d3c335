/*
 * Holds a downloaded config update and applies it to the live game config. The game settings are
 * copied over and the daily bonus list is rebuilt from the update's items. The character list is
 * cut down and reordered to the characters the update names.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DailyUpdateItem
{
    public string Icon;
    public int ItemType;
    public int Value;
    public string Name;
}

[System.Serializable]
public class CharactersUpdateItem
{
    public int OpenType;
    public bool CanBeBoughtWithMoney;
    public int GoldValue;
    public string Name;
    public int OpenTypeValue;
}

public class GameConfigUpdate
{
    public GameSettingsUpdate GameSettings;
    public DailyUpdateItem[] DailyBonus;
    public CharactersUpdateItem[] Characters;

	public void ApplyUpdate()
	{
		GameSettings.ApplyUpdate();

		//Apply daily
		var newItems = new List<ItemConfiguration>();
		// The daily list is replaced, not merged. Icons load from Resources under Icons/, so an
		// unknown icon name gives a null sprite.
		foreach (DailyUpdateItem d in DailyBonus)
		{
			ItemConfiguration i = new ItemConfiguration();
			i.ItemType = (ItemType)d.ItemType;
			i.Value = d.Value;
            i.Name = d.Name;

            i.Icon = Resources.Load<Sprite>("Icons/" + d.Icon);

			newItems.Add(i);
		}

		GameManager.Instance.Config.ChestAndDaily.Daily.Days = newItems.ToArray();

		Debug.Log(">> Daily Updated");

		//apply characters
		var cList = GameManager.Instance.Config.GameSettings.Characters;
		var newChars = new List<CharacterData>();
		// Characters are matched by Name. Existing A, B and C with an update listing C, A and X
		// gives the list C, A: B is dropped, X is ignored, and C and A get the update's values.
		foreach (var c in Characters)
		{
			CharacterData cData = null;
			foreach (var ch in cList)
			{
				if (ch.Name == c.Name)
				{
					cData = ch;
					break;
				}
			}

			if (cData != null)
			{
				cData.OpenType = (CharacterOpenType)c.OpenType;
				cData.CanBeBoughtWithMoney = c.CanBeBoughtWithMoney;
				cData.GoldValue = c.GoldValue;
				cData.OpenTypeValue = c.OpenTypeValue;

				newChars.Add(cData);
			}
		}
			
		GameManager.Instance.Config.GameSettings.Characters = newChars;

		Debug.Log(">> Characters Updated");
	}
}
