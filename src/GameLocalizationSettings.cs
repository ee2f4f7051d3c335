/*
 * Maps language names to sprites and list positions, and maps the device's system language to a
 * configured name.
 */
using UnityEngine;

[CreateAssetMenu]
public class GameLocalizationSettings : ScriptableObject
{
	public string DefaultLanguage;

	public LanguageSetting[] Languages;

	public LanguageMapping[] LanguageMapping;

	public int GetLanguageIndex(string name)
	{
		for (int i = 0; i < Languages.Length; i++)
		{
			if (Languages[i].LanguageName == name)
			{
				return i;
			}
		}

		// Unknown names fall back to index 0, which matches GetLanguageSprite's fallback to the
		// first language.
		return 0;
	}

	public Sprite GetLanguageSprite(string name)
	{
		foreach (var l in Languages)
		{
			if (name == l.LanguageName)
			{
				return l.LanguageImage;
			}
		}

		return Languages[0].LanguageImage;
	}

	public string GetSystemLanguage()
	{
		foreach (var l in this.LanguageMapping)
		{
			if (l.Language == Application.systemLanguage)
			{
				return l.TargetName;
			}
		}

		return DefaultLanguage;
	}
}
