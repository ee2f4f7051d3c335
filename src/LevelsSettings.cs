using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu()]
public class LevelsSettings : ScriptableObject
{
    public LevelConfiguration GetRandomLevel()
    {
        var arr = new List<LevelConfiguration>();
        foreach (var i in Levels)
        {
            if (i.Enabled)
                arr.Add(i);
        }

        return arr[UnityEngine.Random.Range(0, arr.Count)];
    }

    public LevelConfiguration GetLevel(string name)
    {
        foreach (var i in Levels)
        {
            if (i.Name == name)
            {
                return i;
            }
        }

        return null;
    }

    public List<LevelConfiguration> Levels;
}
