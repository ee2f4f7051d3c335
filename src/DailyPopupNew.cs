/*
 * Runs the daily reward popup. It builds one DailyItemNew cell per configured day inside a
 * snapping horizontal scroll, tracks the current day and its reward, and drives the claim,
 * double-gold and unlock-next-day flows. Start populates the cells before setting up the buttons,
 * so _currentPrize is known when InitButtons reads it. Ad-backed actions hide the UI, then either
 * show a rewarded video or call the result handler directly in the editor. Claims made through
 * OnGiveToPlayer or a failed double-gold video end in ClaimAction, which records the claim,
 * refreshes the cells and decides whether to close or offer the next day.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI.Extensions;

public class DailyPopupNew : MonoBehaviour
{
	private ItemConfiguration _currentPrize;

	public GameObject DailyItemPrefab;
	public HorizontalScrollSnap DailyItemsScroll;
	public GameObject DailyItemList;
	public int CurrentDay = 0;
	
	public GameObject x2Button;
	public GameObject claimButton;
	public GameObject bigClaimButton;
	
	public GameObject ClaimContainer;
	public GameObject UnlockNextDayContainer;
	
	public static GameObject Instance;
	
	protected bool _isItemsInit;

	/// <summary>
	/// A gold prize with a rewarded ad ready, or any gold prize in the editor, first shows only the
	/// double button. After two seconds, ClaimButtonShowTimer reveals the small claim button beside
	/// it. Other prizes get the big claim button alone.
	/// </summary>
	protected void InitButtons()
	{
		UnlockNextDayContainer.SetActive(false);
		ClaimContainer.SetActive(true);

		if ((_currentPrize.ItemType == ItemType.Gold) &&
		    (GameAdManager.IsRewardedAdReady() || ApplicationPlatform.IsEditor()))
		{
			bigClaimButton.gameObject.SetActive(false);
			claimButton.gameObject.SetActive(false);
			x2Button.gameObject.SetActive(true);
			Invoke("ClaimButtonShowTimer", 2f);
		}
		else
		{
			bigClaimButton.gameObject.SetActive(true);
			claimButton.gameObject.SetActive(false);
			x2Button.gameObject.SetActive(false);
		}
	}
	
	protected void ClaimButtonShowTimer()
	{
		bigClaimButton.gameObject.SetActive(false);
		claimButton.gameObject.SetActive(true);
	}
	
	private void OnEnable()
	{
		// Instance holds the popup's GameObject so the ad callbacks can re-show the UI without
		// holding this component.
		Instance = this.gameObject;
		UI.ToggleUI(this.gameObject, true);
		this.GetComponent<Canvas>().worldCamera = Camera.main;
	}

	private void PlayOpenSound()
	{
		SoundManager.Instance.PlayEffect( SoundManager.Effects.OpenDaily);
	}

	private void PlayUnlockSound()
	{
		SoundManager.Instance.PlayEffect( SoundManager.Effects.UnlockDaily);
	}

	private void PlayMoveToNextDaySound()
	{
		SoundManager.Instance.PlayEffect( SoundManager.Effects.MoveToNextDayDaily);
	}

	private void Start()
	{
		Invoke("PlayOpenSound", 1);
		PopulateDailyItems();
		InitButtons();
	}
	
    /// <summary>
    /// The prize is given once without a callback, whatever the ad result. On success it is given a
    /// second time with OnGiveToPlayer, which then runs ClaimAction. On failure, ClaimAction runs
    /// directly after the single payment.
    /// </summary>
    public void Give2XGoldReward(bool success)
    {
		UI.ToggleUI(gameObject, true);
		_currentPrize.GiveToPlayer(false, null);   
	    
	    if ( !success )
	    {
		    ClaimAction();
		    return;
	    }
	    
	    _currentPrize.GiveToPlayer(false, OnGiveToPlayer);
    }
    
    /// <summary>
    /// Resets the daily state, refreshes the cells and buttons, and then plays the unlock animation
    /// on the cell at the locally held CurrentDay.
    /// </summary>
    public void GiveNextDailyDay()
    {
	    UI.ToggleUI(gameObject, true);
	    GameManager.Instance.Config.ChestAndDaily.Daily.ResetDaily();
	    PopulateDailyItems();
	    InitButtons();
	    PlayUnlockSound();
	    
	    DailyItemsScroll.ChildObjects[CurrentDay].GetComponent<DailyItemNew>().ItemOrigin.Unlock();
    }
    
    public void AfterVideoOnNextDaily(bool success)
    {
	    if (!success)
	    {
		    return;
	    }

	    GiveNextDailyDay();
    }
    
	/// <summary>
	/// The unlock flag is set before the video, so ClaimAction later treats the next day as already
	/// unlocked. A failed video returns without giving the day; the lambda passed last re-shows the
	/// popup through Instance if it still exists.
	/// </summary>
	public void OnClickNextDailyButton()
	{
		UI.ToggleUI(gameObject, false);
		Singleton<GameManager>.Instance.Config.ChestAndDaily.Daily.IsAlreadyUnlockDailyNextDay = true;

		if (ApplicationPlatform.IsEditor())
		{
			AfterVideoOnNextDaily(true);
		}
		else
		{
			GameAdManager.ShowVideoForReward(AfterVideoOnNextDaily, EasyMobile.AdLocation.ItemStore, "daily skip day", force =>
			{
				if (Instance != null)
				{
					UI.ToggleUI(Instance, true);
				}
			});
		}
	}
	
	
	public void OnClickClaimX2()
	{
		UI.ToggleUI(gameObject, false);
		if (ApplicationPlatform.IsEditor())
		{
			Give2XGoldReward(true);
		}
		else
		{
			GameAdManager.ShowVideoForReward(Give2XGoldReward, EasyMobile.AdLocation.ItemStore, "2x claim daily", force =>
			{
				if (Instance != null)
				{
					UI.ToggleUI(Instance, true);
				}
			} );
		}
	}

    /// <summary>
    /// IsLastDay is read before ClaimReward because claiming changes the daily state. After the
    /// last day's claim, the popup closes. Otherwise it offers the next-day unlock when that is
    /// available and not yet used. If the unlock was already used, it clears the flag, disables
    /// further unlocks and closes.
    /// </summary>
    public void ClaimAction()
    {
        bool wasLastRewardClaimed = Singleton<GameManager>.Instance.Config.ChestAndDaily.Daily.IsLastDay();
        Singleton<GameManager>.Instance.Config.ChestAndDaily.Daily.ClaimReward();
        PopulateDailyItems();
        if (wasLastRewardClaimed)
        {
	        ClosePopup();
	        return;
        }
        bool canBeUnlocked = Singleton<GameManager>.Instance.Config.ChestAndDaily.Daily.IsAvailableUnlockNextDay;
        if (canBeUnlocked && !Singleton<GameManager>.Instance.Config.ChestAndDaily.Daily.IsAlreadyUnlockDailyNextDay)
        {
	        ShowUnlockNextDay();
        }

        if (Singleton<GameManager>.Instance.Config.ChestAndDaily.Daily.IsAlreadyUnlockDailyNextDay)
        {
	        Singleton<GameManager>.Instance.Config.ChestAndDaily.Daily.IsAlreadyUnlockDailyNextDay = false;
	        Singleton<GameManager>.Instance.Config.ChestAndDaily.Daily.DisableDailyUnlockNextDay();
	        ClosePopup();
        }
    }
    
    /// <summary>
    /// NextDay only advances CurrentDay locally, so the strip shows the following day as current
    /// before that day is unlocked.
    /// </summary>
    public void ShowUnlockNextDay()
    {
	    ClaimContainer.SetActive(false);
	    UnlockNextDayContainer.SetActive(true);
	    NextDay();
	    PlayMoveToNextDaySound();
    }
    
    public void ShowClaimContainer()
    {
	    ClaimContainer.SetActive(true);
	    UnlockNextDayContainer.SetActive(false);
    }

    
    public void OnGiveToPlayer(bool result)
    {
	    ClaimAction();
    }
    
	public void OnClickClaimPrize()
    {
	    AnalyticsManager.Instance.DailyGiftEvent(new DailyGiftEventParams
	    {
		    Day = CurrentDay,
		    Claim = 1,
		    Skipped = false
	    });
	    _currentPrize.GiveToPlayer(false, OnGiveToPlayer);
    }
    
	/// <summary>
	/// Before destroying the popup, this re-enables random interaction on the character showcase
	/// and resets the bonus container. Both are looked up by name or type on every call.
	/// </summary>
	public void ClosePopup()
	{
		GameObject.Find("CurrentCharacter").GetComponent<CurrentCharacterShowcase>().DisableRandomInteraction = false;
		FindObjectOfType<BonusContainer>().Reset();
		Destroy(gameObject);
	}

	private void GoToDay()
    {
        DailyItemsScroll.GoToScreen(CurrentDay);
    }
    
	/// <summary>
	/// Activates the cell at CurrentDay and makes its config the current prize, deactivates the
	/// other cells, marks earlier cells done and redraws each one. The scroll moves to the current
	/// day 0.2 seconds later.
	/// </summary>
	private void RefreshDays()
	{
		for (int i = 0; i < DailyItemsScroll.ChildObjects.Length; i++)
        {
            DailyItemNew item = DailyItemsScroll.ChildObjects[i].GetComponent<DailyItemNew>();

            if (i == CurrentDay)
            {
                item.ItemOrigin.Activate();
                _currentPrize = item.ItemConfig;
            }
            else
            {
                item.ItemOrigin.Deactivate();
            }

            if (i < CurrentDay)
            {
                item.ItemOrigin.Done();
            }

            item.UpdateState(i, CurrentDay);
        }

        Invoke("GoToDay", 0.2f);
	}

    [ContextMenu("Next Day")]
    private void NextDay()
    {
	    CurrentDay += 1;
	    RefreshDays();
	}
    
    /// <summary>
    /// Cells are destroyed and rebuilt, and CurrentDay is reloaded from the shared daily state,
    /// only on the first call. Later calls keep the cells and CurrentDay and just refresh them.
    /// </summary>
    [ContextMenu("Populate")]
    private void PopulateDailyItems()
    {
	    if (!_isItemsInit)
	    {
	        // Destroy previous
	        GameObject[] trash;
	        DailyItemsScroll.RemoveAllChildren(out trash);

	        foreach (GameObject child in trash)
	        {
	            Destroy(child);
	        }
		
	        // Add again
	        int current_pages = 0;
            CurrentDay = GameManager.Instance.Config.ChestAndDaily.Daily.CurrentDay;
            // Each cell's index is passed to Init as its page. The cell whose index equals
            // CurrentDay supplies the current prize.
            foreach (ItemConfiguration config in GameManager.Instance.Config.ChestAndDaily.Daily.Days)
            {
                // Item
                GameObject itemGo = Instantiate(DailyItemPrefab);
                itemGo.transform.SetParent(DailyItemList.transform, false);
                itemGo.GetComponent<DailyItemNew>().Init(config, this, current_pages, CurrentDay);
                if (current_pages == CurrentDay)
                {
	                _currentPrize = config;
                }

                current_pages++;
		        // Add object to ScrollRect work
				DailyItemsScroll.AddChild(itemGo);
			}
	        _isItemsInit = true;
	    }

        RefreshDays();
	}
}
