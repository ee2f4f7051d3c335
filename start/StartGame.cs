using EasyMobile;
using StandIn;
using UnityEngine;

/// <summary>
/// Sets up what the Unity editor would hold: the engine reset, the content and the assets.
/// </summary>
public static class StartGame
{
    public static void Setup(string saveFolder, bool offline = false)
    {
        EngineHost.Reset(saveFolder);
        EngineHost.Offline = offline;
        BattleContent.Register();
        MenuContent.Register();
        Assets.Register();
        DebugScenes.Register();

        // The project's layer matrix: Level 8, Characters 9, CurrentCharacter 10, Projectiles 11.
        Physics2D.IgnoreLayerCollision(11, 10);
        Physics2D.IgnoreLayerCollision(11, 11);
        Physics2D.IgnoreLayerCollision(9, 9);

        AddProducts();
        // EasyMobile initialises the store by itself when the app starts.
        InAppPurchasing.InitializePurchasing();
    }

    // The store's products as the store consoles would list them; the subscription has an id of its own.
    static void AddProducts()
    {
        InAppPurchasing.AddProduct("No_ads", "No_ads", 4.99m);
        InAppPurchasing.AddProduct("double_gold", "double_gold", 2.99m);
        InAppPurchasing.AddProduct("gold_pack", "gold_pack", 1.99m);
        InAppPurchasing.AddProduct("deal_starter", "deal_starter", 0.99m);
        InAppPurchasing.AddProduct("deal_no_ads", "deal_no_ads", 3.99m);
        InAppPurchasing.AddProduct("diamond_membership", "diamond_membership_weekly", 6.99m);
        InAppPurchasing.AddProduct("z_pirat", "z_pirat", 1.99m);
        InAppPurchasing.AddProduct("z_baseballer", "z_baseballer", 2.99m);
    }
}
