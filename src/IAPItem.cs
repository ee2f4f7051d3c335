using UnityEngine;

/// <summary>
/// One offer of the in-app shop.
/// </summary>
public class IAPItem : MonoBehaviour
{
    public void Init(IAPShopItem item, IAPScreen screen, int index)
    {
    }

    public void UpdateShopItem()
    {
    }
}
