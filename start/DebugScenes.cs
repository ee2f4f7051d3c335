/*
 * Registers the preload scene and the two debug menus as scene builders, with Preload's name kept
 * as a public constant. Each builder makes a canvas, attaches the component that manages it and
 * adds buttons, each of which names a method on that component. The debug menu loads the "Levels"
 * settings that Assets.Register registers, so that registration has to come before this scene is
 * built.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The preload scene with its splash, and the two debug menus reached through the settings code.
/// </summary>
public static class DebugScenes
{
    public const string Preload = "Preload";

    public static void Register()
    {
        EngineHost.RegisterScene(Preload, BuildPreload);
        EngineHost.RegisterScene("DebugMenu", BuildDebugMenu);
        EngineHost.RegisterScene("DebugSubscriptionMenu", BuildDebugSubscriptionMenu);
    }

    static void BuildPreload()
    {
        Canvas splash = Ui.Canvas("PreloadSplash");
        splash.gameObject.AddComponent<PreloadSplash>();
        // The splash only shows fixed English title and loading texts.
        Ui.Text("Title", splash.transform, "Zombies vs Humans");
        Ui.Text("Loading", splash.transform, "Loading...");
    }

    static void BuildDebugMenu()
    {
        Canvas canvas = Ui.Canvas("DebugMenu");
        Transform root = canvas.transform;
        DebugMenuManager manager = canvas.gameObject.AddComponent<DebugMenuManager>();
        manager.LastStatus = Ui.Text("LastStatus", root, "Debug menu");
        // The settings are read when the scene is built, not later.
        manager.LevelsSettings = Resources.Load<LevelsSettings>("Levels");
        manager.LevelDropdown = Ui.Node("LevelDropdown", root).AddComponent<Dropdown>();
        manager.PlayerADropdown = Ui.Node("PlayerADropdown", root).AddComponent<Dropdown>();
        manager.PlayerBDropdown = Ui.Node("PlayerBDropdown", root).AddComponent<Dropdown>();

        // Both buttons name ChangeGold, one with 1000 and the other with -1000.
        Ui.Button("AddGold", root, manager, "ChangeGold", 1000);
        Ui.Button("RemoveGold", root, manager, "ChangeGold", -1000);
        foreach (string method in new[]
        {
            "OpenAllCharacters", "ResetDaily", "ResetChestsTimer", "ClearProgress", "StartTutorial", "StartGame",
            "RandomStart", "AddWin", "ResetWin", "SmartBot", "ShowVideoAd", "ShowInterstitialVideoAd",
            "ShowNotification", "ScheduleNotification", "ValidateIronSource", "TestCrash",
            "RagdollDebug", "DebugSubscription", "ReturnToMenu"
        })
        {
            // Each button is named after the manager method it is given.
            Ui.Button(method, root, manager, method);
        }

        // The toggle button is given no target method. Its click is wired to DebugToggleSetting's
        // Toggle, which holds the "DEBUG_ADS_DISABLED" code.
        Button toggle = Ui.Button("AdsDisabledToggle", root);
        Ui.Text("Label", toggle.transform);
        DebugToggleSetting setting = toggle.gameObject.AddComponent<DebugToggleSetting>();
        setting.Name = "Ads disabled";
        setting.Code = "DEBUG_ADS_DISABLED";
        EngineHost.Wire(toggle.onClick, setting, "Toggle");
    }

    static void BuildDebugSubscriptionMenu()
    {
        Canvas canvas = Ui.Canvas("DebugSubscriptionMenu");
        DebugSubscriptionMenuManager manager = canvas.gameObject.AddComponent<DebugSubscriptionMenuManager>();
        foreach (string method in new[] { "ForceSubscribe", "ForceUnsubscribe", "ResetDiamondReward", "BackToDebugMenu" })
        {
            // Each button is named after the subscription manager method it is given.
            Ui.Button(method, canvas.transform, manager, method);
        }
    }
}
