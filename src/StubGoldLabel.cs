/*
 * Shows the player's gold in the object's Text, reading it on Start and enable and following
 * OnGoldChanged while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class StubGoldLabel : MonoBehaviour
{
	private Text _label;

	private void Start()
	{
		_label = GetComponent<Text>();
		OnGoldSet();
	}

	private void OnEnable()
	{
		Player.OnGoldChanged += OnGoldUpdated;
		OnGoldSet();
	}

	private void OnDisable()
	{
		Player.OnGoldChanged -= OnGoldUpdated;
	}

	[ContextMenu("Add Gold")]
	public void AddGold()
	{
		Player.Instance.AddGold(100);
	}

	private void OnGoldSet()
	{
		if (Player.InstanceCreated)
		{
			// Fetched again because OnEnable runs before Start, while _label is still unset;
			// nothing is shown until a player instance exists.
			_label = GetComponent<Text>();
			_label.text = Player.Instance.Gold.ToString();
		}
	}

	private void OnGoldUpdated(int value, int difference)
	{
		_label.text = value.ToString();
	}
}
