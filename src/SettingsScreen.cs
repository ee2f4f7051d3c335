/*
 * Settings menu: each toggle flips one setting and rewrites its label from a localized format
 * captured on enable. Sound and music live on GameManager; blood and notifications live in
 * CustomPlayerPrefs and default to true. While enabled it also handles purchase-restore results
 * and language changes, and freezes the showcase character's random interactions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using EasyMobile;
using UnityEngine.SceneManagement;

public class SettingsScreen : SimpleMenu<SettingsScreen>
{
	public Text SoundText;

	private string _soundFormatOriginal;

	private string _soundFormat;

	public Text MusicText;

	private string _musicFormatOriginal;

	private string _musicFormat;

	public Text BloodText;

	private string _bloodFormatOriginal;

	private string _bloodFormat;

	public Text NotificationsText;

	private string _notificationsFormatOriginal;

	private string _notificationsFormat;

	public string FacebookURL = "https://www.facebook.com/ExampleGamePage/";

	public Button RestorePurchasesButton;

	/// <summary>
	/// Sequence that CodeInput must receive, in order, to open the debug scene.
	/// </summary>
	public string Code = "RRLRLLL";

	private string _code;

	protected GameObject CurrentCharacter;

    private void OnEnable()
    {
        // Every subscription made here is undone in OnDisable, so handlers run only while the
        // screen is shown.
        CurrentCharacter = GameObject.Find("CurrentCharacter");
        CurrentCharacter.GetComponent<CurrentCharacterShowcase>().DisableRandomInteraction = true;
        InAppPurchasing.RestoreCompleted += RestoreCompletedHandler;
        InAppPurchasing.RestoreFailed += RestoreFailedHandler;
        LanguageSettings.OnLanguageUpdated += CheckAll;
        RestorePurchasesButton.gameObject.SetActive(value: false);
        // Each label's text is used as a composite format string whose {0} receives localized On
        // or Off.
        _soundFormatOriginal = SoundText.text;
        _musicFormatOriginal = MusicText.text;
        _bloodFormatOriginal = BloodText.text;
        _notificationsFormatOriginal = NotificationsText.text;
        CheckAll();
    }

	public void CodeInput(string c)
	{
		// Keeps a rolling window of the last Code.Length inputs. With a 7-character code, the 8th
		// input makes the buffer 8 long and Substring(1) drops the oldest, so a match may start
		// anywhere in the input. The first append to null yields just the character.
		_code += c;
		if (_code.Length > Code.Length)
		{
			_code = _code.Substring(1);
		}
		if (_code == Code)
		{
			SceneManager.LoadScene("DebugMenu");
		}
	}

	private void OnDisable()
	{
		if (CurrentCharacter != null)
		{
			CurrentCharacter.GetComponent<CurrentCharacterShowcase>().DisableRandomInteraction = false;
		}
		InAppPurchasing.RestoreCompleted -= RestoreCompletedHandler;
		InAppPurchasing.RestoreFailed -= RestoreFailedHandler;
		LanguageSettings.OnLanguageUpdated -= CheckAll;
	}

	private void CheckAll()
	{
		CheckNotifications();
		CheckMusicAndSound();
		CheckBlood();
	}

	private void CheckMusicAndSound()
	{
		// Formats are re-localized each time so a language change takes effect.
		_soundFormat = _soundFormatOriginal.Localized();
		_musicFormat = _musicFormatOriginal.Localized();
		MusicText.text = string.Format(_musicFormat, GameManager.Instance.MusicEnabled ? "On".Localized() : "Off".Localized());
		SoundText.text = string.Format(_soundFormat, GameManager.Instance.SoundEnabled ? "On".Localized() : "Off".Localized());
	}

	private void CheckBlood()
	{
		_bloodFormat = _bloodFormatOriginal.Localized();
		bool bloodEnabled = CustomPlayerPrefs.GetBool("BloodEnabled", defaultValue: true);
		BloodText.text = string.Format(_bloodFormat, bloodEnabled ? "On".Localized() : "Off".Localized());
	}

	private void CheckNotifications()
	{
		_notificationsFormat = _notificationsFormatOriginal.Localized();
		bool showNotifications = CustomPlayerPrefs.GetBool("show_notifications", defaultValue: true);
		NotificationsText.text = string.Format(_notificationsFormat, showNotifications ? "On".Localized() : "Off".Localized());
	}

	public override void OnBackPressed()
	{
		if (GameManager.Instance.CanShowAds())
		{
			GameAdManager.ShowInterstitial(null, AdLocation.Settings, "settings exit");
		}
		// The interstitial, when allowed, is requested before the menu closes.
		base.OnBackPressed();
	}

	public void ToggleSound()
	{
		GameManager.Instance.SoundEnabled = !GameManager.Instance.SoundEnabled;
		GameManager.Instance.UpdateAudioMixer();
		CheckMusicAndSound();
	}

	public void ToggleMusic()
	{
		GameManager.Instance.MusicEnabled = !GameManager.Instance.MusicEnabled;
		GameManager.Instance.UpdateAudioMixer();
		CheckMusicAndSound();
	}

	public void ToggleBlood()
	{
		bool bloodEnabled = CustomPlayerPrefs.GetBool("BloodEnabled", defaultValue: true);
		CustomPlayerPrefs.SetBool("BloodEnabled", !bloodEnabled);
		CheckBlood();
	}

	public void ToggleNotifications()
	{
		bool showNotifications = CustomPlayerPrefs.GetBool("show_notifications", defaultValue: true);
		// Turning on stores whatever EnableNotifications returns, so a false result leaves the
		// setting off; turning off simply stores false.
		if (!showNotifications)
		{
			showNotifications = LocalNotification.EnableNotifications();
		}
		else
		{
			showNotifications = false;
		}
		CustomPlayerPrefs.SetBool("show_notifications", showNotifications);
		CheckNotifications();
	}

	public void SendBugReport()
	{
		string email = GameManager.Instance.Config.GameSettings.BugReportEmail;
		// EscapeURL encodes spaces as +, so they are swapped for %20: a subject of Bug report
		// becomes Bug%20report.
		string subject = WWW.EscapeURL(GameManager.Instance.Config.GameSettings.BugReportSubject).Replace("+", "%20");
		Application.OpenURL("mailto:" + email + "?subject=" + subject);
	}

	public void GoFacebook()
	{
		Application.OpenURL(FacebookURL);
	}

	public void OpenAllCharacters()
	{
	}

	public void RestorePurchases()
	{
        GameManager.Instance.ShowMessage("Purchase Restore".Localized(), "Restoring Purchases".Localized(), false);
		InAppPurchasing.RestorePurchases();
	}

	private void RestoreCompletedHandler()
	{
		GameManager.Instance.CloseMessages();
        GameManager.Instance.ShowMessage("Purchase Restore".Localized(), "Purchases restored".Localized(), true);
        // A successful restore calls Restore on every configured character, every shop deal, the
        // player and the statistics manager.
        foreach (CharacterData characterDatum in GameManager.Instance.Config.GameSettings.Characters)
		{
			characterDatum.Restore();
		}
		foreach (Deal deal in GameManager.Instance.Config.Shop.Deals)
		{
			deal.Restore();
		}
		Player.Instance.Restore();
		StatisticsManager.Instance.Restore();
		Debug.Log("All purchases have been restored successfully.".Localized());
	}

	private void RestoreFailedHandler()
	{
		GameManager.Instance.CloseMessages();
        GameManager.Instance.ShowMessage("Purchase Restore".Localized(), "Purchases has not been restored".Localized(), true);
        Debug.Log("The purchase restoration has failed".Localized());
	}
}
