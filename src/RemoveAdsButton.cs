/*
 * Offers the remove-ads purchase. The button destroys itself once ads are removed; otherwise it
 * labels itself with the localized text and the product's localized string.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

using EasyMobile;

public class RemoveAdsButton : MonoBehaviour
{
	public Text ButtonText;
	public string Text = "Remove Ads";

    void Start()
    {
        // Store ownership is checked only while the flag is false, and a true result stays stored,
        // so later starts skip the check.
        if (!StatisticsManager.Instance.AdsRemoved)
        {
           StatisticsManager.Instance.AdsRemoved = EasyMobile.InAppPurchasing.IsProductOwned("No_ads");
        }

        string localized = GameManager.GetProductLocalizedString("No_ads");
        
		if (StatisticsManager.Instance.AdsRemoved)
        {
            
            Destroy(gameObject);
        }
        else if (ButtonText != null)
        {
			ButtonText.text = string.Format("{0} {1}", Text.Localized(), localized);
        }
    }

    public void RemoveAds()
    {
        GameManager.Instance.ShowRemoveAds();
    }
}
