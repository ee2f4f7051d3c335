using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menus' content: every popup prefab that GameManager opens by name, and the MainMenu scene
/// with its menu manager and menus.
/// </summary>
public static class MenuContent
{
    public static List<GameObject> Popups = new List<GameObject>();

    public static void Register()
    {
    }
}
