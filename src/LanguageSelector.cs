/*
 * Steps through the configured languages with wraparound, applies the chosen one and shows its
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageSelector : MonoBehaviour
{
	public Image Icon;

	/// <summary>
	/// Position in Languages, read from the current language at Start and moved by the step
	/// methods.
	/// </summary>
	int _currentLanguageIndex;

	Sprite GetLanguageIcon(string lang)
	{
		return LanguageSettings.GameLocalizationSettings.GetLanguageSprite(lang);
	}

	void Start()
	{
		_currentLanguageIndex = LanguageSettings.GameLocalizationSettings.GetLanguageIndex(LanguageSettings.CurrentLanguage);
		UpdateUI();
	}

	void UpdateUI()
	{
		// The icon follows CurrentLanguage rather than the index, so it shows whatever
		// UpdateLanguage actually set.
		Icon.sprite = GetLanguageIcon(LanguageSettings.CurrentLanguage);
	}

	public void NextLanguage()
	{
		_currentLanguageIndex++;
		// With three languages, index 2 steps to 0 here, and PrevLanguage steps 0 to 2.
		if (_currentLanguageIndex > LanguageSettings.GameLocalizationSettings.Languages.Length - 1)
		{
			_currentLanguageIndex = 0;
		}

		LanguageSettings.UpdateLanguage(LanguageSettings.GameLocalizationSettings.Languages[_currentLanguageIndex].LanguageName);

		UpdateUI();
	}

	public void PrevLanguage()
	{
		_currentLanguageIndex--;
		if (_currentLanguageIndex < 0)
		{
			_currentLanguageIndex = LanguageSettings.GameLocalizationSettings.Languages.Length - 1;
		}

		LanguageSettings.UpdateLanguage(LanguageSettings.GameLocalizationSettings.Languages[_currentLanguageIndex].LanguageName);

		UpdateUI();
	}
}
