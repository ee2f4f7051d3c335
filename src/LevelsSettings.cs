/*
 * Holds the level list and returns either a random enabled level or the first level with a given
 * name, or null if there is none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu()]
public class LevelsSettings : ScriptableObject
{
    public LevelConfiguration GetRandomLevel()
    {
        var enabledLevels = new List<LevelConfiguration>();
        foreach (var level in Levels)
        {
            if (level.Enabled)
                enabledLevels.Add(level);
        }

        // At least one level must be enabled; otherwise indexing the empty list throws.
        return enabledLevels[UnityEngine.Random.Range(0, enabledLevels.Count)];
    }

    public LevelConfiguration GetLevel(string name)
    {
        foreach (var level in Levels)
        {
            if (level.Name == name)
            {
                return level;
            }
        }

        return null;
    }

    public List<LevelConfiguration> Levels;
}
