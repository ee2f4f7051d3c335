// Stand-in for UnityEngine.Time: game time, advanced by the frame loop.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static float fixedDeltaTime { get; set; } = 0.02f;
    }
}
