/// <summary>
/// The remote config sends these as ints, in this order from Gold = 0.
/// </summary>
public enum CharacterOpenType
{
    Gold,
    MoneyOnly,
    AdWatches,
    ChestOnly,
    DailyOnly,
    FBInvites,
    FBShare,
    Subscription
}
