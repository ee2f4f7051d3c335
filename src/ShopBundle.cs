/*
 * Serializable bundle description: icons, gold, no-ads flag, character names, payer-only flag and
 * timeout.
 */
using System;
using UnityEngine;

[Serializable]
public class ShopBundle
{
    public string Name;
    public Sprite Icon;
    public Sprite Image;

    public int Gold;
    public bool IncludeNoAds;
    public string[] Characters;

    public bool ShowOnlyForPayers;

    public int Timeout;
}
