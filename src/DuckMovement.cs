/// <summary>
/// Two members with implicit values: Linear = 0 and Sine = 1.
/// </summary>
public enum DuckMovement
{
    Linear,
    Sine
}
