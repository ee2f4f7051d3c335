/*
 * Plays the click sound effect whenever the Button on the same object is pressed; objects without
 * a Button get no listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour
{
    void Start()
    {
        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(() => { OnClick(); });
        }
    }

    void OnClick()
    {
        Singleton<SoundManager>.Instance.PlayEffect(SoundManager.Effects.Click);
    }
}
