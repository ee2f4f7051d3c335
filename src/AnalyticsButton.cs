/*
 * Reports each press of the Button on the same object to the analytics manager under Name. It also
 * reports a screen change when both screen fields are non-empty.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;

public class AnalyticsButton : MonoBehaviour
{
    public string Name;
    public string LeavesScreen;
    public string EntersScreen;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => { OnClick(); });
    }

    void OnClick()
    {
        Singleton<AnalyticsManager>.Instance.ButtonPressed(Name);

        if(LeavesScreen != string.Empty && EntersScreen != string.Empty)
        {
            Singleton<AnalyticsManager>.Instance.ScreenChange(LeavesScreen, EntersScreen);
        }
    }
}
