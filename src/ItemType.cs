/// <summary>
/// The remote config sends these as ints: Gold = 0, Character = 1, Chest = 2.
/// </summary>
public enum ItemType
{
    Gold,
    Character,
    Chest
}
