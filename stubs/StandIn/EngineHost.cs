// Stand-in for what the Unity player and editor do for the game's scripts, driven by the start program and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;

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

        // stand-in: filled in later
        // Live root objects in creation order.
        public static IEnumerable<GameObject> RootObjects
        {
            get { return Array.Empty<GameObject>(); }
        }

        // Destroys every object (scenes, DontDestroyOnLoad, prefabs), clears registries, timers,
        // coroutines, input and time; PlayerPrefs then persist in saveFolder.
        public static void Reset(string saveFolder)
        {
        }

        // For Resources.Load<T>(path).
        public static void RegisterResource(string path, UnityEngine.Object asset)
        {
        }

        // Builds a scene's objects when SceneManager loads it.
        public static void RegisterScene(string name, Action build)
        {
        }

        // A root that lives in no scene: no messages, not found by Find*, only copied by
        // Instantiate; children and components added under it stay inert too.
        public static GameObject CreatePrefab(string name)
        {
            return null;
        }

        // A persistent listener as the editor serialises it: copied by Instantiate (target remapped
        // into the copy), calls the method by name with the fixed argument, or with the event's own
        // argument when none is given.
        public static void Wire(UnityEventBase evt, UnityEngine.Object target, string method, object argument = null)
        {
        }

        // trigger null = when the Animator's object starts; the function is sent (SendMessage) to
        // the object's scripts after delay.
        public static void AddAnimationEvent(Animator animator, string trigger, string function, float delay)
        {
        }

        // One frame of Time.fixedDeltaTime game time.
        public static void Step()
        {
        }

        // Frames until that much game time has passed.
        public static void Run(float seconds)
        {
        }

        public static void TouchBegin(Vector2 screenPosition)
        {
        }

        public static void TouchMove(Vector2 screenPosition)
        {
        }

        public static void TouchEnd(Vector2 screenPosition)
        {
        }

        // Input.GetKeyDown(key) is true during the next frame.
        public static void PressKey(KeyCode key)
        {
        }

        // OnApplicationPause(paused), then OnApplicationFocus(!paused), to every live script.
        public static void Pause(bool paused)
        {
        }

        // OnApplicationQuit to every live script, then PlayerPrefs.Save().
        public static void Quit()
        {
        }
    }
}
