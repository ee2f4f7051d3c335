/*
 * Shows and flips one boolean preference. The child Text reads "Name: value", and Toggle inverts
 * the value stored under Code, saves it and redraws. byDefault is the value used while nothing is
 * stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugToggleSetting : MonoBehaviour
{
    public string Name;
    public string Code;
    public bool byDefault;

    private Text _text;

    void Start()
    {
        _text = GetComponentInChildren<Text>();
        UpdateText();
    }

    private void UpdateText()
    {
        _text.text = string.Format("{0}: {1}", Name, CustomPlayerPrefs.GetBool(Code, byDefault));
    }
    
    public void Toggle()
    {
        if (CustomPlayerPrefs.GetBool(Code, byDefault))
        {
            CustomPlayerPrefs.SetBool(Code, false);
        }
        else
        {
            CustomPlayerPrefs.SetBool(Code, true);
        }
        CustomPlayerPrefs.Save();
        UpdateText();
    }
}
