using StandIn;

/// <summary>
/// Sets up what the Unity editor would hold: the engine reset, the content and the assets.
/// </summary>
public static class StartGame
{
    public static void Setup(string saveFolder)
    {
        EngineHost.Reset(saveFolder);
        BattleContent.Register();
        MenuContent.Register();
        Assets.Register();
        DebugScenes.Register();
    }
}
