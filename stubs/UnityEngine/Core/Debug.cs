// Stand-in for UnityEngine.Debug: log lines go to the host's log writer.
using StandIn;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.Log.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void LogFormat(string format, params object[] args)
        {
            EngineHost.Log.WriteLine(string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            EngineHost.Log.WriteLine("Warning: " + message);
        }

        // src logs no errors itself; the stand-in logs Unity's.
        internal static void LogError(object message)
        {
            EngineHost.Log.WriteLine("Error: " + message);
        }

        // Nothing is drawn here.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }
}
