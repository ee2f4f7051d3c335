/// <summary>
/// No members are declared; a field of this type defaults to 0.
/// </summary>
public enum GameEventType
{
}
