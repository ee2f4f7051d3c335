/// <summary>
/// Two members with implicit values: Gold = 0 and Money = 1.
/// </summary>
public enum BuyType
{
    Gold,
    Money
}
