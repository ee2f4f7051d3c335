/// <summary>
/// A one-member enum: Gold, with the implicit value 0.
/// </summary>
public enum AchieveEventDataType
{
    Gold
}
