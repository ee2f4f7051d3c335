/*
 * Runs the post-match screen. On enable it decides by battle type whether to fill in the result.
 * ShowEndPopup then sets the win or lose banner, sound and character animation, updates match
 * statistics, works out the gold reward and shows the buttons for that battle type. The reward
 * stays in _goldValue until an exit path pays it: Skip, TournamentNext or TournamentLeave. Chest
 * and tournament reward buttons play the chest open animation, then use Invoke after its duration
 * to show a chest popup whose finish leads to Skip and the main menu. Outside tournaments, Update
 * reveals the skip button after a timeout.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Spine.Unity;

public class EndGameScreen : SimpleMenu<EndGameScreen>
{
	/// <summary>
	/// Banner sprites chosen by ShowEndPopup from the match result; Ducks always gets WinBanner.
	/// </summary>
	public Sprite WinBanner;
	public Sprite LoseBanner;
	public Image Banner;
	public Text TitleText;
	/// <summary>
	/// Chest id passed to ShowChestPopup after an ad-paid chest opening outside tournaments.
	/// </summary>
	public string ChestName;
	public Text EndText;
	public GameObject SkipButton;
	/// <summary>
	/// Hidden for tournaments, which show the tournament buttons instead.
	/// </summary>
	public GameObject OpenButtons;
	public GameObject OpenWithAdsButton;
	public GameObject OpenFirstChestButton;

	/// <summary>
	/// TournamentButtons shows while the tournament goes on, and TournamentWonButton or
	/// TournamentLostButton once it has ended; EnableButtons hides all three first.
	/// </summary>
	public GameObject TournamentButtons;
	public GameObject TournamentWonButton;
	public GameObject TournamentLostButton;

	/// <summary>
	/// Plays ChestOpenAnimation on every chest-opening path; that animation's duration sets the
	/// delay before the chest popup or reward appears.
	/// </summary>
	public SkeletonAnimation ChestAnimator;
	[SpineAnimation(dataField = "ChestAnimation")]
	public string ChestIdleAnimation;
	[SpineAnimation(dataField = "ChestAnimation")]
	public string ChestOpenAnimation;

	/// <summary>
	/// Seconds left before Update shows the skip button; ShowEndPopup resets it from
	/// SkipButtonTimeout.
	/// </summary>
	private float _timer;
	/// <summary>
	/// Gold earned this match, held until Skip, TournamentNext or TournamentLeave pays it.
	/// </summary>
	private int _goldValue;

	/// <summary>
	/// Set only after a rewarded ad saves the tournament; it decides whether exiting warns and
	/// whether the save is cleared.
	/// </summary>
	private bool _tournamentSaved;

	/// <summary>
	/// Each enable for the first four types runs ShowEndPopup again, so MatchesCount and the shop
	/// battle count rise again. Boxes fills in nothing. Ducks fills in the result only once the
	/// game has ended, so enabling the screen mid-round changes no text or reward.
	/// </summary>
	void OnEnable()
	{
		UI.ToggleUI(gameObject, true);

		switch (BattleConfiguration.Instance.BattleType)
		{
			case BattleTypeEnum.Tutorial:
			case BattleTypeEnum.Battle:
			case BattleTypeEnum.Tournament:
			case BattleTypeEnum.OnlinePVP:
				ShowEndPopup();
				break;

			case BattleTypeEnum.Boxes:
				break;

			case BattleTypeEnum.Ducks:
				if (BattleConfiguration.Instance.GameEnded)
				{
					ShowEndPopup();
				}

				break;
		}
	}

	public void ShowEndPopup()
	{
		GameAdManager.PreloadVideos();

		_goldValue = 0;

		StatisticsManager.Instance.MatchesCount++;
		GameManager.Instance.Config.Shop.IncreaseBattleCount();

		Player.Instance.CurrentCharacter = BattleConfiguration.Instance.PlayerA;

		// Ducks counts as a win whatever PlayerWon says, so it always gets the win banner, sound
		// and animation.
		if (BattleConfiguration.Instance.PlayerWon || BattleConfiguration.Instance.BattleType == BattleTypeEnum.Ducks)
		{
			Banner.sprite = WinBanner;
			TitleText.text = "You Won!".Localized();
			SoundManager.Instance.PlayEffect(SoundManager.Effects.Win);

			// GameObject.Find needs an active object named CurrentCharacter; without one, the
			// GetComponent call throws NullReferenceException.
			GameObject.Find("CurrentCharacter").GetComponent<CurrentCharacterShowcase>().StartWithAnimation = "win";
		}
		else
		{
			Banner.sprite = LoseBanner;
			TitleText.text = "You Lost!".Localized();
			SoundManager.Instance.PlayEffect(SoundManager.Effects.Lost);

			GameObject.Find("CurrentCharacter").GetComponent<CurrentCharacterShowcase>().StartWithAnimation = "lose";
		}

		GameObject.Find("CurrentCharacter").GetComponent<CurrentCharacterShowcase>().DisableRandomInteraction = true;
		GameObject.Find("CurrentCharacter").GetComponent<CurrentCharacterShowcase>().UpdateCharacter(true);

		// For Ducks, GoldPerDuck 5 and 3 hits give 15. A tournament loss leaves the gold at 0 and
		// changes no statistics. Only Tutorial, Battle and OnlinePVP update the win and lose
		// counts.
		switch (BattleConfiguration.Instance.BattleType)
		{
			case BattleTypeEnum.Ducks:
				_goldValue = GameManager.Instance.Config.GameSettings.GoldPerDuck * BattleConfiguration.Instance.Hits;
				break;

			case BattleTypeEnum.Tutorial:
			case BattleTypeEnum.Battle:
			case BattleTypeEnum.OnlinePVP:
				if (BattleConfiguration.Instance.PlayerWon)
				{
					_goldValue = GameManager.Instance.Config.GameSettings.GetWinGold();
					StatisticsManager.Instance.WinsCount++;
				}
				else
				{
					_goldValue = GameManager.Instance.Config.GameSettings.GetLostGold();
					StatisticsManager.Instance.LosesCount++;
				}
				break;

			case BattleTypeEnum.Tournament:
				if (BattleConfiguration.Instance.PlayerWon)
				{
					_goldValue = GameManager.Instance.Config.GameSettings.GetWinGold();
					BattleConfiguration.Instance.Tournament.Advance();

					// Ended is read after Advance, so it reflects the tournament state after this
					// win.
					if (BattleConfiguration.Instance.Tournament.Ended)
					{
						// Keeps the highest level reached: finishing level 2 over a stored 1
						// stores 3, while a stored 5 stays 5.
						StatisticsManager.Instance.TournamentLevel = Mathf.Max(BattleConfiguration.Instance.Tournament.TournamentLevel + 1, StatisticsManager.Instance.TournamentLevel);
					}
				}
				break;
		}

		// Doubling comes after every case, so the Ducks example above becomes 30.
		if (Player.Instance.DoubleGold)
		{
			_goldValue *= 2;
		}

		BattleConfiguration.Instance.SendGameEndAnalytics();

		// The localized format follows a literal plus sign, giving text such as "+30 Gold".
		EndText.text = string.Format("+" + "{0} Gold".Localized(), _goldValue);

		// EnableButtons reads Tournament.Ended after the Advance above, which decides between the
		// ongoing and final tournament buttons.
		EnableButtons();

		_timer = GameManager.Instance.Config.GameSettings.SkipButtonTimeout;
		// The button starts hidden, and for non-tournament types Update shows it once the timeout
		// has run down.
		SkipButton.SetActive(false);

		GameAdManager.PreloadReward();
	}

	public void DisableButton()
	{
	}

	/// <summary>
	/// Hides all tournament buttons, then shows the set for the battle type. Battle, Ducks and
	/// OnlinePVP get the ad chest button, and Tutorial gets the free first chest. Tournament gets
	/// the ongoing set or the final won or lost button. Boxes matches no case and leaves the open
	/// buttons as they were.
	/// </summary>
	public void EnableButtons()
	{
		TournamentButtons.SetActive(false);
		TournamentWonButton.SetActive(false);
		TournamentLostButton.SetActive(false);

		switch (BattleConfiguration.Instance.BattleType)
		{
			case BattleTypeEnum.Battle:
			case BattleTypeEnum.Ducks:
			case BattleTypeEnum.OnlinePVP:
				OpenFirstChestButton.SetActive(false);
				OpenWithAdsButton.SetActive(true);
				break;

			case BattleTypeEnum.Tutorial:
				OpenFirstChestButton.SetActive(true);
				OpenWithAdsButton.SetActive(false);
				break;

			case BattleTypeEnum.Tournament:
				OpenButtons.SetActive(false);
				SkipButton.SetActive(false);

				if (BattleConfiguration.Instance.Tournament.Ended)
				{
					TournamentButtons.SetActive(false);

					if (BattleConfiguration.Instance.PlayerWon)
					{
						TournamentWonButton.SetActive(true);
					}
					else
					{
						TournamentLostButton.SetActive(true);
					}
				}
				else
				{
					TournamentButtons.SetActive(true);
				}
				break;
		}
	}

	//Tournament

	public void TournamentSave()
	{
		// The UI is disabled while the ad plays and enabled again when its result comes back.
		UI.ToggleUI(gameObject, false);

		if (ApplicationPlatform.IsEditor())
		{
			FinishSaveTournament(true);
		}
		else
		{
			// The fourth callback only turns the UI back on. FinishSaveTournament receives the ad
			// result and saves only when it is true; in the editor it is called with true and no
			// ad is shown.
			GameAdManager.ShowVideoForReward(
				FinishSaveTournament,
				EasyMobile.AdLocation.LevelComplete,
				"save tournament", 
				(force) =>
				{
					UI.ToggleUI(gameObject, true);
				}); 
		}
	}

	void FinishSaveTournament(bool success)
	{
		UI.ToggleUI(gameObject, true);
		if (success)
		{
			// Setting this alongside Save makes TournamentExit and FinishTournamentExit keep this
			// save instead of clearing it.
			_tournamentSaved = true;
			BattleConfiguration.Instance.Tournament.Save();
		}
	}

	/// <summary>
	/// Moves on to the next tournament match. It clears the stored save, returns the showcase to
	/// idle, pays the match gold with its second argument false, unlike the other payouts, and
	/// continues the tournament. It does not go through Skip, so the main menu is not shown here.
	/// </summary>
	public void TournamentNext()
	{
		BattleConfiguration.Instance.Tournament.ClearSave();
		GameObject.Find("CurrentCharacter").GetComponent<CurrentCharacterShowcase>().DisableRandomInteraction = false;
		GameObject.Find("CurrentCharacter").GetComponent<CurrentCharacterShowcase>().SpineController.Idle();

		SoundManager.Instance.StopLoopedSound();
		Player.Instance.AddGold(_goldValue, false);

		GameManager.Instance.ContinueTournament();
	}

	public void TournamentClaim()
	{
		// Made non-interactive at once, so further taps cannot start another claim while the
		// animation runs.
		TournamentWonButton.GetComponent<Button>().interactable = false;

		ChestAnimator.AnimationState.SetAnimation(0, ChestOpenAnimation, false);
		// Open animation length in seconds. FindAnimation returns null when the skeleton has no
		// animation by that name, and reading Duration then throws.
		var length = ChestAnimator.Skeleton.Data.FindAnimation(ChestOpenAnimation).Duration;

		Invoke(nameof(FinishOpenTournamentReward), length);
	}

	/// <summary>
	/// Grants the tournament reward by type and ends in Skip, which also pays _goldValue. Gold and
	/// character rewards reach Skip at once, and a chest reaches it when its popup finishes. Any
	/// other reward type matches no case, and Skip is not called.
	/// </summary>
	void FinishOpenTournamentReward()
	{
		ChestPopup popup = null;

		switch (BattleConfiguration.Instance.Tournament.RewardType)
		{
			case ItemType.Chest:
				popup = GameManager.Instance.ShowChestPopup(BattleConfiguration.Instance.Tournament.Chest, "tournament_end").GetComponent<ChestPopup>();
				popup.OnFinished += Skip;
				break;

			case ItemType.Gold:
				Player.Instance.AddGold(BattleConfiguration.Instance.Tournament.RewardGold, true);

				Skip();
				break;

			case ItemType.Character:
				GameManager.Instance.Config.GameSettings.GetCharacter(BattleConfiguration.Instance.Tournament.RewardCharacter).Opened = true;

				Skip();
				break;
		}
	}

	public void TournamentExit()
	{
		// Only an unsaved, unfinished tournament asks first, and the popup's OnExit event
		// continues to FinishTournamentExit; otherwise exiting goes straight there.
		if (!_tournamentSaved && !BattleConfiguration.Instance.Tournament.Ended) //не сохранился, не закончен
		{
			var popup = GameManager.Instance.ShowPopup("TournamentNotSavedPopup").GetComponent<TournamentNotSavedPopup>();
			popup.OnExit += FinishTournamentExit;
		}
		else
		{
			FinishTournamentExit();
		}
	}

	public void FinishTournamentExit()
	{
		// A save made by an ad on this screen is kept; otherwise the stored tournament is
		// discarded before leaving.
		if (!_tournamentSaved)
		{
			BattleConfiguration.Instance.Tournament.ClearSave();
		}

		Skip();
	}

	/// <summary>
	/// Leaves the tournament for the menu, clearing the save whether or not an ad saved it, unlike
	/// FinishTournamentExit.
	/// </summary>
	public void TournamentLeave()
	{
		BattleConfiguration.Instance.Tournament.ClearSave();

		GameObject.Find("CurrentCharacter").GetComponent<CurrentCharacterShowcase>().DisableRandomInteraction = false;
		GameObject.Find("CurrentCharacter").GetComponent<CurrentCharacterShowcase>().SpineController.Idle();

		SoundManager.Instance.StopLoopedSound();
		Player.Instance.AddGold(_goldValue, true);
		// Paid here, so Skip pays nothing more.
		_goldValue = 0;

		Skip();
	}

	/// <summary>
	/// Uses the same ad flow as TournamentSave, but the reward is a chest opened through OpenChest;
	/// in the editor the chest opens without an ad.
	/// </summary>
	public void WatchAd()
	{
		UI.ToggleUI(gameObject, false);

		if (ApplicationPlatform.IsEditor())
		{
			OpenChest(true);
		}
		else
		{
			GameAdManager.ShowVideoForReward(
				OpenChest,
				EasyMobile.AdLocation.LevelComplete,
				"open chest end battle",
				(force)=>
				{
					UI.ToggleUI(gameObject, true);
				});
		}
	}

	/// <summary>
	/// A failed ad changes nothing here. On success all three buttons stay locked during the open
	/// animation, and FinishOpenChest runs after its duration.
	/// </summary>
	public void OpenChest(bool success)
	{
		if (!success)
		{
			return;
		}

		OpenFirstChestButton.GetComponent<Button>().interactable = false;
		OpenWithAdsButton.GetComponentInChildren<Button>().interactable = false;
		SkipButton.GetComponent<Button>().interactable = false;

		ChestAnimator.AnimationState.SetAnimation(0, ChestOpenAnimation, false);
		var length = ChestAnimator.Skeleton.Data.FindAnimation(ChestOpenAnimation).Duration;

		Invoke(nameof(FinishOpenChest),length);
	}

	void FinishOpenChest()
	{
		// Unlocks the buttons, then shows the tournament's chest during a tournament and ChestName
		// otherwise; Skip runs when the popup finishes.
		OpenFirstChestButton.GetComponent<Button>().interactable = true;
		OpenWithAdsButton.GetComponentInChildren<Button>().interactable = true;
		SkipButton.GetComponent<Button>().interactable = true;

		ChestPopup popup = null;

		if (BattleConfiguration.Instance.BattleType == BattleTypeEnum.Tournament)
		{
			popup = GameManager.Instance.ShowChestPopup(BattleConfiguration.Instance.Tournament.Chest, "end_game").GetComponent<ChestPopup>();
		}
		else
		{
			popup = GameManager.Instance.ShowChestPopup(ChestName, "end_game").GetComponent<ChestPopup>();
		}

		if (popup != null)
		{
			popup.OnFinished += Skip;
		}
	}

	/// <summary>
	/// Opens the tutorial's free chest without an ad.
	/// </summary>
	public void OpenFirstChest()
	{
		OpenFirstChestButton.GetComponent<Button>().interactable = false;
		// The true argument includes inactive children. EnableButtons hides OpenWithAdsButton in
		// the tutorial, which is where this path runs.
		OpenWithAdsButton.GetComponentInChildren<Button>(true).interactable = false;
		SkipButton.GetComponent<Button>().interactable = false;

		ChestAnimator.AnimationState.SetAnimation(0, ChestOpenAnimation, false);
		var length = ChestAnimator.Skeleton.Data.FindAnimation(ChestOpenAnimation).Duration;

		Invoke(nameof(FinishOpenFirstChest), length);
	}

	void FinishOpenFirstChest()
	{
		OpenFirstChestButton.GetComponent<Button>().interactable = true;
		OpenWithAdsButton.GetComponentInChildren<Button>(true).interactable = true;
		SkipButton.GetComponent<Button>().interactable = true;

		// Always opens the chest with id first_chest, whatever ChestName holds.
		var popup = GameManager.Instance.ShowChestPopup("first_chest", "end_game").GetComponent<ChestPopup>();
		popup.OnFinished += Skip;
	}

	/// <summary>
	/// Common exit to the main menu. It restores the showcase's idle state and random interaction,
	/// stops looped sound and pays _goldValue. It then shows the menu, the rating request and the
	/// post-game deal. Each call pays _goldValue again, so TournamentLeave zeroes it first.
	/// </summary>
	public void Skip()
	{
		GameObject.Find("CurrentCharacter").GetComponent<CurrentCharacterShowcase>().DisableRandomInteraction = false;
		GameObject.Find("CurrentCharacter").GetComponent<CurrentCharacterShowcase>().SpineController.Idle();

		SoundManager.Instance.StopLoopedSound();
		Player.Instance.AddGold(_goldValue, true);

		MainMenuScreen.Show();
		GameManager.Instance.ShowRatingRequest();
		GameManager.Instance.ShowDealAfterGameEnd();
	}

	/// <summary>
	/// The back button takes the same exit as the skip button, even before the skip button appears.
	/// </summary>
	public override void OnBackPressed()
	{
		Skip();
	}

	/// <summary>
	/// Tournaments never count down, so their skip button stays hidden as EnableButtons left it.
	/// Elsewhere the timer decreases only while positive, and the button shows once it reaches
	/// zero. For Boxes, ShowEndPopup does not run, so the timer is not reset when the screen opens.
	/// </summary>
	void Update()
	{
		if (BattleConfiguration.Instance.BattleType == BattleTypeEnum.Tournament)
		{
			return;
		}

		if (_timer > 0f)
		{
			_timer -= Time.deltaTime;
		}

		if (_timer <= 0f)
		{
			SkipButton.SetActive(true);
		}
	}
}
