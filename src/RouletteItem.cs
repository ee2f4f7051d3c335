/*
 * A single roulette slot that shows its item's icon and label and can play a short scale animation
 * to show it was won. Gold items, and character items marked OnlyGold, show the gold sprite with
 * the amount. Other character items show the character's title and game icon.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RouletteItem : MonoBehaviour {

	public Sprite GoldIcon;
	public Text Text;
	public Image Icon;
	public ItemConfiguration Item;
	public bool IsWinning;

	public AnimationCurve RewardCurve;
	public float RewardDuration;

	public void Init(ItemConfiguration item, bool winning)
	{
		Item = item;
		IsWinning = winning;
		switch (Item.ItemType) {
		case ItemType.Gold:
			Icon.sprite = GoldIcon;
			Text.text = string.Format ("x {0}", Item.Value);
			break;
		case ItemType.Character:
			if (Item.OnlyGold) {
				Icon.sprite = GoldIcon;
				Text.text = string.Format ("x {0}", Item.Value);
			} else {
				CharacterData character = GameManager.Instance.Config.GameSettings.GetCharacter (Item.RealName);

				// An empty Title falls back to the unlocalized Name, as on the character selection
				// screen.
				Text.text = character.Title == string.Empty ? character.Name : character.Title.Localized();
				Icon.sprite = character.GameIcon;
			}
			break;
		}
	}

	public void Reward()
	{
		StartCoroutine (AnimateReward ());
	}

	IEnumerator AnimateReward()
	{
		float journey = 0f;
		var rt = GetComponent<RectTransform> ();
		Vector3 initial_scale = rt.localScale;
		// The scale is the starting scale times the curve value at the elapsed fraction. Example:
		// with a 0.5 s duration, 0.25 s elapsed evaluates the curve at 0.5.
		while (journey <= RewardDuration) {
			journey += Time.deltaTime;
			float percent = Mathf.Clamp01 (journey / RewardDuration);
			float curvePercent = RewardCurve.Evaluate (percent);

			rt.localScale = initial_scale * curvePercent;

			yield return null;
		}
		// Restores the starting scale, so the last curve value does not stay applied.
		rt.localScale = initial_scale;
	}
}
