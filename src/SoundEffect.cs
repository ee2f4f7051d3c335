/*
 * Plays a click sound for the Button on the same object: the named effect when EffectName is
 * non-empty, otherwise the EffectType value.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundEffect : MonoBehaviour
{
	public SoundManager.Effects EffectType;

	public string EffectName = string.Empty;

	private void Start()
	{
		GetComponent<Button>().onClick.AddListener(delegate
		{
			OnClick();
		});
	}

	private void OnClick()
	{
        if (EffectName != string.Empty)
		{
			SoundManager.Instance.PlayEffect(EffectName);
		}
		else
		{
			SoundManager.Instance.PlayEffect(EffectType);
		}
	}
}
