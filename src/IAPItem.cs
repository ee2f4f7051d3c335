using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One offer of the in-app shop.
/// </summary>
public class IAPItem : MonoBehaviour
{
    public Text Title;
    public Image Icon;
    public Text Price;
    public GameObject SaleLabel;

    IAPShopItem _item;
    IAPScreen _screen;

    public void Init(IAPShopItem item, IAPScreen screen, int index)
    {
        _item = item;
        _screen = screen;
        // Named after its product, so that each offer can be told apart.
        name = item.Name;
        Title.text = item.Description.Localized();
        Icon.sprite = item.Icon;
        SaleLabel.SetActive(item.OnSale);
        UpdateShopItem();
    }

    /// <summary>
    /// The store's prices may arrive after the item was built; the free coins offer shows its text.
    /// </summary>
    public void UpdateShopItem()
    {
        Price.text = _item.SpecialItemName == IAPShopItem.IAPSpecialItem.WatchAds ? _item.SpecialItemText.Localized() : _item.MoneyValue;
    }

    public void OnClick()
    {
        _screen.StartPurchase(_item);
    }
}
