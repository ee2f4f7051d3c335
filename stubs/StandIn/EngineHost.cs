// Stand-in for what the Unity player and editor do for the game's scripts, driven by the start program and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace StandIn
{
    /// <summary>What the Unity player and editor do for the game's scripts: asset and scene registries, the frame loop, input, application events.</summary>
    public static class EngineHost
    {
        // Where Debug.Log writes.
        public static TextWriter Log = Console.Out;

        // Application.internetReachability is NotReachable while this is true.
        public static bool Offline { get; set; }

        // EventSystem.current.IsPointerOverGameObject().
        public static bool PointerOverUI;

        // Application.Quit() was called.
        public static bool QuitRequested { get; internal set; }

        // Live root objects in creation order.
        public static IEnumerable<GameObject> RootObjects
        {
            get { return World.Objects.Where(go => World.IsLive(go) && go.transform.parent == null).ToArray(); }
        }

        // Destroys every object (scenes, DontDestroyOnLoad, prefabs), clears registries, timers,
        // coroutines, input, time and the store's and ads' state; PlayerPrefs then persist in saveFolder.
        public static void Reset(string saveFolder)
        {
            World.Reset();
            SceneManager.Reset();
            Input.Reset();
            EasyMobile.InAppPurchasing.Reset();
            EasyMobile.Advertising.Reset();
            EasyMobile.Notifications.Scheduled.Clear();
            PlayerPrefs.Load(saveFolder);
            Time.time = 0f;
            Time.fixedDeltaTime = 0.02f;
            Time.deltaTime = Time.fixedDeltaTime;
            AudioListener.volume = 1f;
            Offline = false;
            PointerOverUI = false;
            QuitRequested = false;
        }

        // For Resources.Load<T>(path).
        public static void RegisterResource(string path, UnityEngine.Object asset)
        {
            World.Resources[path] = asset;
        }

        // Builds a scene's objects when SceneManager loads it.
        public static void RegisterScene(string name, Action build)
        {
            World.Scenes[name] = build;
        }

        // A root that lives in no scene: no messages, not found by Find*, only copied by
        // Instantiate; children and components added under it stay inert too.
        public static GameObject CreatePrefab(string name)
        {
            return new GameObject(name) { _prefab = true };
        }

        // A mixer asset holding the named snapshots and groups.
        public static AudioMixer CreateAudioMixer(string name, string[] snapshots, string[] groups)
        {
            AudioMixer mixer = new AudioMixer { name = name };
            mixer._snapshots.AddRange(snapshots.Select(s => new AudioMixerSnapshot { name = s }));
            mixer._groups.AddRange(groups.Select(g => new AudioMixerGroup { name = g }));
            return mixer;
        }

        // A persistent listener as the editor serialises it: copied by Instantiate (target remapped
        // into the copy), calls the method by name with the fixed argument, or with the event's own
        // argument when none is given.
        public static void Wire(UnityEventBase evt, UnityEngine.Object target, string method, object argument = null)
        {
            evt._persistent.Add(new PersistentCall(target, method, argument));
        }

        // trigger null = when the Animator's object starts; the function is sent (SendMessage) to
        // the object's scripts after delay.
        public static void AddAnimationEvent(Animator animator, string trigger, string function, float delay)
        {
            animator._events.Add(new AnimationEventCue { Trigger = trigger, Function = function, Delay = delay });
        }

        // One frame of Time.fixedDeltaTime game time.
        public static void Step()
        {
            World.Step();
        }

        // Frames until that much game time has passed.
        public static void Run(float seconds)
        {
            double end = World.Now + seconds;
            while (World.Now + Time.fixedDeltaTime / 2 <= end)
                World.Step();
        }

        public static void TouchBegin(Vector2 screenPosition)
        {
            Input.Feed(TouchPhase.Began, screenPosition);
        }

        public static void TouchMove(Vector2 screenPosition)
        {
            Input.Feed(TouchPhase.Moved, screenPosition);
        }

        public static void TouchEnd(Vector2 screenPosition)
        {
            Input.Feed(TouchPhase.Ended, screenPosition);
        }

        // Input.GetKeyDown(key) is true during the next frame.
        public static void PressKey(KeyCode key)
        {
            Input.PressKey(key);
        }

        // OnApplicationPause(paused), then OnApplicationFocus(!paused), to every live script.
        public static void Pause(bool paused)
        {
            SendToAll("OnApplicationPause", paused);
            SendToAll("OnApplicationFocus", !paused);
        }

        // OnApplicationQuit to every live script, then PlayerPrefs.Save().
        public static void Quit()
        {
            SendToAll("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        private static void SendToAll(string message, object argument)
        {
            foreach (MonoBehaviour behaviour in World.Found<MonoBehaviour>().Where(b => b._on).ToArray())
                Messages.Send(behaviour, message, argument, argument != null);
        }
    }
}
