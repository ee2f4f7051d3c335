/*
 * Tapping the showcase character resets the showcase timer and plays its idle tap. This happens
 * only while a controller exists and is idle, and each accepted tap is logged.
 */
using UnityEngine;

public class CharacterButton : MonoBehaviour
{
    public CurrentCharacterShowcase Showcase;

    public void OnClick()
    {
        if (Showcase.SpineController == null)
            return;
        
        if(Showcase.SpineController.IsIdle)
        {
            Singleton<AnalyticsManager>.Instance.ButtonPressed("mainmenu_character");

            Showcase.ResetTimer();
            Showcase.SpineController.IdleTap();
        }
    }
}
