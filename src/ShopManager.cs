/*
 * Allows purchases except when Unity reports no network reachability at all.
 */
using UnityEngine;

public class ShopManager : Singleton<ShopManager>
{
    public bool CanMakePurchase()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        return true;
    }

}
