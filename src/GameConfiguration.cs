/*
 * Serializable group of level, chest and daily, shop and game settings.
 */
using System;

[Serializable]
public class GameConfiguration
{
    public LevelsSettings Levels;
    public ChestAndDailySettings ChestAndDaily;
    public ShopSettings Shop;
    public GameSettings GameSettings;
}
