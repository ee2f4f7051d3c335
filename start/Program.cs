/// <summary>
/// The start program: the engine's part, with the game's scenes, read from typed commands.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
