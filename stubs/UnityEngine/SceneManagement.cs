// Stand-in for UnityEngine.SceneManagement: scenes are built by the builders registered with EngineHost.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // stand-in: filled in later
        public static void LoadScene(string sceneName)
        {
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return new AsyncOperation();
        }
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }
}
