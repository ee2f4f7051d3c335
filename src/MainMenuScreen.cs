/*
 * Main menu controller. The play buttons store a battle type on GameManager and then open
 * character or tournament selection. On Start it chooses between a membership popup and the
 * tutorial, then MainMenuInit handles a just-finished battle. RefreshButtons syncs the no-ads and
 * membership buttons with StatisticsManager and reruns on enable and focus. Before the no-ads
 * offer opens, the showcase character and the persistent screen are registered so the offer can
 * hide them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using NordaNix;
using BrainCloudUnity;
using EasyMobile;
using UnityEngine.UI.Extensions;

public class MainMenuScreen : SimpleMenu<MainMenuScreen>
{
	public bool CharacterSuggested = false;

	public GameObject NoAdsButton;

	public GameObject DiamondMembershipButton;

	/// <summary>
	/// CurrentPlayer and PersistentScreen are found lazily by InitNoAdsScreen and cached, so each
	/// is searched for and added to NoAdsScreen.DisabledObjects at most once per menu instance.
	/// </summary>
	protected GameObject CurrentPlayer;

	protected GameObject PersistentScreen;

	public void OnPlayPressed()
	{
		// Each play button differs only in the battle type stored before the next screen opens.
		GameManager.Instance.SelectedGameType = BattleTypeEnum.Battle;
		CharacterSelectionScreen.Show();
	}

	public void OnBirdsPressed()
	{
		GameManager.Instance.SelectedGameType = BattleTypeEnum.Ducks;
		CharacterSelectionScreen.Show();
	}

	public void OnMultiplayerPressed()
	{
		GameManager.Instance.SelectedGameType = BattleTypeEnum.OnlinePVP;
		CharacterSelectionScreen.Show();
	}

	public void OnTournamentPressed()
	{
		GameManager.Instance.SelectedGameType = BattleTypeEnum.Tournament;
		TournamentSelectionScreen.Show();
	}

	public void OnApplicationFocus()
	{
		RefreshButtons();
	}

	private void Start()
	{
		// A first session shows the VIP popup if the config enables it, otherwise it checks the
		// tutorial. Any other first run shows the VIP popup only when app-start VIP is enabled.
		// Every remaining case falls through to the tutorial check.
		if (GameManager.Instance.FirstSessionRun)
		{
			if (GameManager.Instance.Config.GameSettings.IsEnabledFirstSessionVIP)
			{
				GameManager.Instance.ShowDiamondMembershipSubscriptionPopup("first session");
			}
			else
			{
				GameManager.Instance.ShowTutorialIfNeed();
			}
		}
		else if (GameManager.Instance.FirstRun && GameManager.Instance.Config.GameSettings.IsEnabledAppStartVIP)
		{
			GameManager.Instance.ShowDiamondMembershipSubscriptionPopup("start app");
		}
		else
		{
			GameManager.Instance.ShowTutorialIfNeed();
		}
		// Both flags are cleared after the choice, so later Starts take the tutorial branch.
		GameManager.Instance.FirstRun = false;
		GameManager.Instance.FirstSessionRun = false;

		MainMenuInit();
		GameAdManager.RemoveBanner();
		RefreshButtons();
	}

	public void ToggleCharacterShowcase(bool isActive)
	{
        GameObject currentCharacter = GameObject.Find("CurrentCharacter");
        if (currentCharacter != null)
		{
            CurrentCharacterShowcase characterShowcase = currentCharacter.GetComponent<CurrentCharacterShowcase>();
            if (characterShowcase != null)
			{
                // Passing false freezes random idle interactions and mutes the character; true
                // restores both. Does nothing without an object named CurrentCharacter carrying
                // the showcase component.
                characterShowcase.DisableRandomInteraction = !isActive;
                characterShowcase.SpineController.SoundMuted = !isActive;
			}
		}
	}

	public void ShowInterstitialAfterBattle()
	{
		// Placement only selects the ad rule to check: a won tutorial gives after_tutorial, any
		// other win after_battle_won, a loss or leaving after_battle. The ad is always shown with
		// the LevelComplete location.
		string placement = "after_battle";
		if (BattleConfiguration.Instance.PlayerWon && BattleConfiguration.Instance.IsTutorial)
		{
			placement = "after_tutorial";
		}
		else if (BattleConfiguration.Instance.PlayerWon)
		{
			placement = "after_battle_won";
		}
		if (GameManager.Instance.CanShowInterstitialAd(placement))
		{
			GameAdManager.ShowInterstitial(null, AdLocation.LevelComplete, "battle exit");
		}
	}

	public void MainMenuInit()
	{
		// Seeds Unity's random generator with the current millisecond, a value from 0 to 999.
		UnityEngine.Random.InitState(System.DateTime.Now.Millisecond);
		// GameLeft is cleared here, but GameEnded is cleared only after the end-game screen opens.
		// Both exits get the interstitial, but only a finished game gets the end-game screen.
		if (BattleConfiguration.Instance.GameEnded || BattleConfiguration.Instance.GameLeft)
		{
			BattleConfiguration.Instance.GameLeft = false;
			ShowInterstitialAfterBattle();
		}
		if (BattleConfiguration.Instance.GameEnded)
		{
			Debug.Log("Showing EndGame");

			if (BattleConfiguration.Instance.IsTutorial)
			{
				GameManager.Instance.CheckAndAskForNotifications(true);
				AnalyticsManager.Instance.ScreenChange("tutorial", "endgame");
			}
			else
			{
				AnalyticsManager.Instance.ScreenChange("battle", "endgame");
			}

			EndGameScreen.Show();
			BattleConfiguration.Instance.GameEnded = false;
		}
		// Runs on every init, so the reward popup reappears until the coins are reported claimed.
		if (!StatisticsManager.Instance.IsClaimCoinsByDiamondMembership)
		{
			GameManager.Instance.ShowPopup("MembershipRewardPopup");
		}
	}

	public void RefreshButtons()
	{
		StatisticsManager.Instance.UpdateDiamondMembershipExpiredDate();
		if (StatisticsManager.Instance.IsNoAdsPurchased && NoAdsButton != null)
		{
			NoAdsButton.SetActive(value: false);
		}
		// A subscription hides its button and forces AdsRemoved on. Otherwise AdsRemoved is
		// cleared only when no-ads was not bought, which leaves a purchased no-ads state
		// untouched.
		if (StatisticsManager.Instance.IsDiamondMembershipSubscribed)
		{
			DiamondMembershipButton.SetActive(value: false);
			StatisticsManager.Instance.AdsRemoved = true;
			return;
		}
		if (!StatisticsManager.Instance.IsNoAdsPurchased)
		{
			StatisticsManager.Instance.AdsRemoved = false;
		}
	}

	protected void InitNoAdsScreen()
	{
		if (CurrentPlayer == null)
		{
            CurrentPlayer = FindObjectOfType<CurrentCharacterShowcase>().gameObject;
			if (!NoAdsScreen.DisabledObjects.Contains(CurrentPlayer))
			{
				NoAdsScreen.DisabledObjects.Add(CurrentPlayer);
			}
		}
		if (PersistentScreen == null)
		{
			PersistentScreen = FindObjectOfType<PersistentScreen>().gameObject;
			if (!NoAdsScreen.DisabledObjects.Contains(PersistentScreen))
			{
				NoAdsScreen.DisabledObjects.Add(PersistentScreen);
			}
		}
	}

	private void OnEnable()
	{
		RefreshButtons();

		UnityEngine.Random.InitState(System.DateTime.Now.Millisecond);
        GameObject currentCharacter = GameObject.Find("CurrentCharacter");
        if (currentCharacter != null)
        {
            CurrentCharacterShowcase characterShowcase = currentCharacter.GetComponent<CurrentCharacterShowcase>();
            if (characterShowcase != null)
            {
                characterShowcase.UpdateCharacter(false);
            }
        }
	}

	public Player GetPlayer()
	{
		Debug.Log("Getting Player");
		return Player.Instance;
	}

	private GameManager GetGame()
	{
		Debug.Log("Getting Game");
		return GameManager.Instance;
	}

	public void OnSettingsPressed()
	{
		SettingsScreen.Show();
	}

	public void OnNoAdsPressed()
	{
		InitNoAdsScreen();
		// Instance is read before Show to tell a new instance from an existing one. The
		// hide-button handler is added only in the new case, so repeat opens do not stack
		// handlers.
		NoAdsScreen menu = NoAdsScreen.Instance;
		NoAdsScreen.Show();
		if (menu == null)
		{
			NoAdsScreen.Instance.OnPurchaseNoAds += delegate
			{
				NoAdsButton.gameObject.SetActive(value: false);
			};
		}
	}

	public void OnDiamondMembershipPressed()
	{
		GameManager.Instance.ShowDiamondMembershipSubscriptionPopup("main menu icon");
	}

	public override void OnBackPressed()
	{
		Application.Quit();
	}
}
