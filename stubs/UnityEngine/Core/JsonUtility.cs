// Stand-in for UnityEngine.JsonUtility: JSON into serialisable fields, by Unity's rules.
namespace UnityEngine
{
    public static class JsonUtility
    {
        // stand-in: filled in later
        public static T FromJson<T>(string json)
        {
            return default;
        }
    }
}
