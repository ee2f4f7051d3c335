/*
 * Sets up one main-menu button in Start as enabled or locked by comparing the player's wins with
 * the unlock threshold for its type in the game config. A locked button shows progress as
 * "wins/needed Wins". For example, 3 wins against OpenDucksWins 5 gives "3/5 Wins". Play is always
 * enabled, and None leaves the button as placed in the scene. Awake caches the Button, which
 * SetEnabled needs.
 */
using EasyMobile;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuButton : MonoBehaviour
{
	public enum MainMenuButtonType
	{
		None,
		Play,
		Birds,
		Multiplayer,
		Tournament
	}

	public Sprite ButtonSprite;
	public Sprite DisabledButtonSprite;
	public Sprite IconSprite;
	public Sprite DisabledIconSprite;
	public Text LabelText;
	public Image Icon;
	public Image Lock;
	public MainMenuButtonType ButtonType;
	public Color TextColor;
	public Color DisabledTextColor;
    public GameObject DisabledHintText;

    Button _button;

    void Awake()
    {
        _button = GetComponent<Button>();
    }

	void Start()
	{
		switch (ButtonType)
		{
			case MainMenuButtonType.Play:
				SetEnabled(true);
				break;
			case MainMenuButtonType.Birds:
				if(StatisticsManager.Instance.WinsCount >=GameManager.Instance.Config.GameSettings.OpenDucksWins)
				{
					SetEnabled(true);
					LabelText.text = "Birds";
				}
				else
				{
					SetEnabled(false);
					LabelText.text = $"{StatisticsManager.Instance.WinsCount}/{GameManager.Instance.Config.GameSettings.OpenDucksWins} Wins";
				}
				break;
			case MainMenuButtonType.Multiplayer:
				if(StatisticsManager.Instance.WinsCount >=GameManager.Instance.Config.GameSettings.OpenMultiplayerWins)
				{
					SetEnabled(true);
					LabelText.text = "Online PVP";
				}
				else
				{
					SetEnabled(false);
					LabelText.text = $"{StatisticsManager.Instance.WinsCount}/{GameManager.Instance.Config.GameSettings.OpenMultiplayerWins} Wins";
				}
				break;
			case MainMenuButtonType.Tournament:
				if(StatisticsManager.Instance.WinsCount >=GameManager.Instance.Config.GameSettings.OpenTournamentWins)
				{
					SetEnabled(true);
					LabelText.text = "Tournament";
				}
				else
				{
					SetEnabled(false);
					LabelText.text =$"{StatisticsManager.Instance.WinsCount}/{GameManager.Instance.Config.GameSettings.OpenTournamentWins} Wins";
				}
				break;
		}

	}


	/// <summary>
	/// Changes the button's interactable state, icon sprite and label color, and shows the lock and
	/// the optional hint only while disabled.
	/// </summary>
	void SetEnabled(bool value)
    {
		_button.interactable = value;

        Icon.sprite = value ? IconSprite : DisabledIconSprite;
        LabelText.color = value ? TextColor : DisabledTextColor;
        Lock.gameObject.SetActive(!value);
        if (DisabledHintText != null)
        {
            DisabledHintText.SetActive(!value);
        }
    }

	void Update()
	{

	}
}
