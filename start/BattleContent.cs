using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's content: characters with their skins, weapons, the level prefab, the ducks
/// asset, and the BattleScene, DucksScene, BoxesScene and Test_Collision scenes.
/// </summary>
public static class BattleContent
{
    public static List<CharacterData> Characters = new List<CharacterData>();
    public static GameObject LevelPrefab;

    public static void Register()
    {
    }
}
