/// <summary>
/// Battle kinds, valued 0 to 5 in order; BattleConfiguration.BattleType holds one.
/// </summary>
public enum BattleTypeEnum
{
    Battle,
    Tutorial,
    Ducks,
    Boxes,
    OnlinePVP,
    Tournament
}
