// Stand-in for UnityEngine.Resources and TextAsset: assets loaded by path.
namespace UnityEngine
{
    public static class Resources
    {
        // stand-in: filled in later (answers from EngineHost.RegisterResource)
        public static T Load<T>(string path) where T : Object
        {
            return null;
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
