/*
 * Renders one day cell of the daily reward strip. From its zero-based page index and the current
 * day, it works out whether the day is earlier, today or later, then sets the background, text
 * colour, icon and label to match. The popup calls Init once per cell when it builds the strip,
 * and calls UpdateState again on each refresh. Both paths end in the private redraw, which reads
 * the item configuration that Init stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyItemNew : MonoBehaviour
{
    private DailyPopupNew _dailyPopup;
    private ItemConfiguration _itemConfig;

    public ItemConfiguration ItemConfig => _itemConfig;
    public DailyItemOrigin ItemOrigin;
    
    public Sprite OpenBG;
    public Sprite ClosedBG;
    public Sprite TickIcon;
    public Color TextClosed;
    public Color TextToday;
    public Color TextOpened;
    public Image BG;
    public Image TodayBG;
    public Image Icon;
    public Image CharacterIcon;
    public Text DayText;
    public Text ItemText;
    public RectTransform Origin;
    
    public bool IsToday;
    public bool IsOpened;
    public int Day;

    /// <summary>
    /// Redraws from IsOpened and IsToday, so UpdateState must set those first. A page before the
    /// current day is neither opened nor today; it shows only the tick sprite in CharacterIcon and
    /// no item text. Today and later pages show the configured reward instead.
    /// </summary>
    protected void _updateDailyItem()
    {
	    BG.sprite = IsOpened ? OpenBG : ClosedBG;
	    
	    if (IsToday)
	    {
            ItemOrigin.Activate();
	    }
	    
        DayText.text = string.Format("Day {0}".Localized(), Day);

        if (!IsOpened && !IsToday)
        {
            CharacterIcon.gameObject.SetActive(true);
            Icon.gameObject.SetActive(false);
            CharacterIcon.sprite = TickIcon;
            ItemText.text = string.Empty;
            DayText.color = TextClosed;
        }
        else
        {
            if (IsToday)
            {
                DayText.color = TextToday;
            }
            else
            {
                DayText.color = TextOpened;
            }
            // CheckPlayer runs before RealItemType is read, so the switch sees its result. Item
            // types other than Character, Chest and Gold leave the icons and text unchanged.
            _itemConfig.CheckPlayer();

            switch (_itemConfig.RealItemType)
            {
                case ItemType.Character:
                    CharacterIcon.gameObject.SetActive(true);
                    Icon.gameObject.SetActive(false);
                    CharacterIcon.sprite = _itemConfig.GameIcon;
                    ItemText.text = "Character".Localized();
                    break;
                case ItemType.Chest:
                case ItemType.Gold:
                    CharacterIcon.gameObject.SetActive(false);
                    Icon.gameObject.SetActive(true);
                    Icon.sprite = _itemConfig.GameIcon;
                    ItemText.text = _itemConfig.GameTitle;
                    break;
            }
		}
	}

    /// <summary>
    /// Example with cur_day 2: page 3 gets IsOpened true and shows "Day 4", page 2 is today, and
    /// page 1 is neither and falls to the tick branch. Day is one-based for display, while page is
    /// zero-based.
    /// </summary>
    public void UpdateState(int page, int cur_day)
    {
        IsOpened = page > cur_day;
        IsToday = page == cur_day;
        Day = page + 1;
        _updateDailyItem();
    }

    /// <summary>
    /// _itemConfig must be set before UpdateState, because the redraw reads it for today and later
    /// pages.
    /// </summary>
    public void Init(ItemConfiguration config, DailyPopupNew daily_popup, int page, int cur_day)
	{
	    _dailyPopup = daily_popup;
	    _itemConfig = config;
	    UpdateState(page, cur_day);
	}
    
}
