using StandIn;
using UnityEngine;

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

        // The project's layer matrix: Level 8, Characters 9, CurrentCharacter 10, Projectiles 11.
        Physics2D.IgnoreLayerCollision(11, 10);
        Physics2D.IgnoreLayerCollision(11, 11);
        Physics2D.IgnoreLayerCollision(9, 9);
    }
}
