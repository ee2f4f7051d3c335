/// <summary>
/// An enum with no named members, so its default value is zero.
/// </summary>
public enum UpgradeType
{
}
