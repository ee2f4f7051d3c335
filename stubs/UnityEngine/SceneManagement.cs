// Stand-in for UnityEngine.SceneManagement: scenes are built by the builders registered with EngineHost.
using System;
using StandIn;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // Now, in place of the current scene.
        public static void LoadScene(string sceneName)
        {
            World.LoadScene(sceneName);
        }

        // At the end of the next frame; null for an unknown scene, as in Unity.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return World.LoadSceneAsync(sceneName);
        }

        // A handler's exception is logged, as Unity does.
        internal static void Loaded(string sceneName)
        {
            try
            {
                sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
            }
            catch (Exception e)
            {
                Messages.Log(e);
            }
        }

        internal static void Reset()
        {
            sceneLoaded = null;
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
