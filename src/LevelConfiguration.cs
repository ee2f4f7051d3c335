/*
 * Serializable entry naming a level, its enabled flag and its prefab.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class LevelConfiguration
{
    public string Name;
    public bool Enabled;
    public GameObject Prefab;
}
