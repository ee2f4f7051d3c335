// Stand-in for UnityEngine.PlayerPrefs: key/value settings kept in a file of the save folder.
namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // stand-in: filled in later
        public static int GetInt(string key, int defaultValue = 0)
        {
            return defaultValue;
        }

        public static void SetInt(string key, int value)
        {
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return defaultValue;
        }

        public static void SetString(string key, string value)
        {
        }

        public static bool HasKey(string key)
        {
            return false;
        }

        public static void DeleteKey(string key)
        {
        }

        public static void DeleteAll()
        {
        }

        public static void Save()
        {
        }
    }
}
