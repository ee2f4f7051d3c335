/*
 * Shows a store product's localized price on this object's Text each time it is enabled,
 * optionally multiplied. It falls back to DefaultValue when the store has no data for the product.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ProductPriceText : MonoBehaviour
{
    public string ProductName;
    public bool IsMultiplied;
    public float Mult;
    public string DefaultValue;

    Text _text;

    void OnEnable()
    {
        _text = GetComponent<Text>();

        ProductMetadata data = EasyMobile.InAppPurchasing.GetProductLocalizedData(ProductName);
        var product = EasyMobile.InAppPurchasing.GetIAPProductByName(ProductName);

        if (data != null)
        {
            if (IsMultiplied)
            {
                // A price of 1.99 with Mult 2 shows 3.98, formatted for the product's currency
                // code.
                _text.text = ((decimal)Mult * data.localizedPrice).FormatCurrency(data.isoCurrencyCode);
            }
            else
            {
                _text.text = data.localizedPrice.FormatCurrency(data.isoCurrencyCode);
            }
        }
        else
        {
            _text.text = DefaultValue;
        }
    }
}
