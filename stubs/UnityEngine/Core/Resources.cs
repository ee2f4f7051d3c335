// Stand-in for UnityEngine.Resources and TextAsset: assets loaded by path.
using StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        // From EngineHost.RegisterResource; null when unknown or of another type.
        public static T Load<T>(string path) where T : Object
        {
            return World.Resources.TryGetValue(path, out Object asset) ? asset as T : null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }
}
