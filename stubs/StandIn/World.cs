// Stand-in for the Unity player's object world: the objects, their messages, scenes, assets and the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal static class World
    {
        // Every GameObject not yet destroyed, prefabs included, in creation order.
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        private static readonly List<(string name, AsyncOperation operation)> _pendingLoads = new List<(string, AsyncOperation)>();
        private static readonly List<(Object obj, double due)> _destroys = new List<(Object, double)>();
        private static List<MonoBehaviour> _startQueue = new List<MonoBehaviour>();

        // Above 0 while a scene builder runs or Instantiate copies: no messages are sent.
        internal static int Quiet;

        internal static long Frame;
        internal static double Now;

        // A timer is due from a little before its time, so that float steps do not lose a frame.
        internal static bool Due(double time)
        {
            return time <= Now + 1e-4;
        }

        internal static bool IsLive(GameObject go)
        {
            return go && !go.Inert;
        }

        // Live objects active in the hierarchy.
        internal static GameObject[] Live()
        {
            return Objects.Where(go => IsLive(go) && go.activeInHierarchy).ToArray();
        }

        internal static IEnumerable<T> Found<T>()
        {
            return Live().SelectMany(go => go._components.OfType<T>());
        }

        // Brings a script's messages in line with its state: Awake when its object is first
        // active, OnEnable / OnDisable as it turns on and off; an inactive object's coroutines stop.
        internal static void Refresh(MonoBehaviour behaviour)
        {
            if (Quiet > 0 || !behaviour || !IsLive(behaviour.gameObject))
                return;
            bool active = behaviour.gameObject.activeInHierarchy;
            if (active && !behaviour._awoken)
            {
                behaviour._awoken = true;
                Messages.Send(behaviour, "Awake");
                if (!behaviour)
                    return;
                active = behaviour.gameObject.activeInHierarchy;
            }
            bool on = active && behaviour._enabled;
            if (on && !behaviour._on)
            {
                behaviour._on = true;
                if (!behaviour._started)
                    _startQueue.Add(behaviour);
                Messages.Send(behaviour, "OnEnable");
            }
            else if (!on && behaviour._on)
            {
                behaviour._on = false;
                Messages.Send(behaviour, "OnDisable");
            }
            if (!active)
                Scheduler.Stop(behaviour, null);
        }

        internal static void RefreshTree(GameObject go)
        {
            if (Quiet > 0 || !IsLive(go))
                return;
            foreach (MonoBehaviour behaviour in Tree(go).SelectMany(g => g._components.OfType<MonoBehaviour>()).ToArray())
                Refresh(behaviour);
        }

        // The object and everything below it, parents first.
        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform._children.ToArray())
            {
                foreach (GameObject below in Tree(child.gameObject))
                    yield return below;
            }
        }

        internal static void DestroyLater(Object obj, float t)
        {
            _destroys.Add((obj, Now + t));
        }

        // OnDisable, then OnDestroy for what was awoken; a GameObject takes its children and components.
        internal static void DestroyNow(Object obj)
        {
            if (!obj || obj is Transform)
                return;
            GameObject go = obj as GameObject;
            Component[] components = go is not null ? Tree(go).SelectMany(g => g._components).ToArray()
                : obj is Component single ? new[] { single } : new Component[0];
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().Where(b => b._on))
            {
                behaviour._on = false;
                Messages.Send(behaviour, "OnDisable");
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().Where(b => b._awoken))
                Messages.Send(behaviour, "OnDestroy");
            obj._destroyed = true;
            if (go is null)
            {
                if (obj is Component component)
                    component.gameObject._components.Remove(component);
                return;
            }
            foreach (GameObject below in Tree(go))
            {
                below._destroyed = true;
                foreach (Component part in below._components)
                    part._destroyed = true;
            }
            go.transform._parent?._children.Remove(go.transform);
            Objects.RemoveAll(g => g._destroyed);
        }

        private static void DestroyDue()
        {
            List<(Object obj, double due)> due;
            while ((due = _destroys.Where(d => Due(d.due)).ToList()).Count > 0)
            {
                _destroys.RemoveAll(d => Due(d.due));
                foreach ((Object obj, double _) in due)
                    DestroyNow(obj);
            }
        }

        // The old scene's roots go, but those kept by DontDestroyOnLoad; the builder makes the
        // new one without messages; then Awake / OnEnable, then sceneLoaded; Start next frame.
        internal static bool LoadScene(string name)
        {
            if (!Scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return false;
            }
            foreach (GameObject root in Objects.Where(go => IsLive(go) && go.transform._parent is null && !go._keep).ToArray())
                DestroyNow(root);
            Quiet++;
            try
            {
                build();
            }
            finally
            {
                Quiet--;
            }
            foreach (GameObject go in Objects.Where(IsLive).ToArray())
                RefreshTree(go);
            SceneManager.Loaded(name);
            return true;
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            if (!Scenes.ContainsKey(name))
            {
                LoadScene(name);
                return null;
            }
            AsyncOperation operation = new AsyncOperation();
            _pendingLoads.Add((name, operation));
            return operation;
        }

        // One frame: Start, FixedUpdate, physics, Update, coroutines, Invoke timers, animation
        // events, LateUpdate, destroys, the scene loads asked for before the frame, then input moves on.
        internal static void Step()
        {
            Frame++;
            Now += Time.fixedDeltaTime;
            Time.time = (float)Now;
            Time.deltaTime = Time.fixedDeltaTime;
            // Loads asked for before this frame finish at its end, after the scripts made meanwhile
            // have started (a popup keeps itself across the load in its Start).
            var loading = _pendingLoads.ToArray();
            _pendingLoads.Clear();
            while (_startQueue.Count > 0)
            {
                List<MonoBehaviour> starting = _startQueue;
                _startQueue = new List<MonoBehaviour>();
                foreach (MonoBehaviour behaviour in starting.Where(b => b._on && !b._started))
                {
                    behaviour._started = true;
                    Messages.Send(behaviour, "Start");
                }
            }
            Broadcast("FixedUpdate");
            Physics2D.Simulate(Time.fixedDeltaTime);
            Broadcast("Update");
            Scheduler.Run();
            Broadcast("LateUpdate");
            DestroyDue();
            foreach ((string name, AsyncOperation operation) in loading)
            {
                LoadScene(name);
                operation.isDone = true;
            }
            Input.Advance();
        }

        // To every started script that is on, skipping any turned off meanwhile.
        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Found<MonoBehaviour>().Where(b => b._started).ToArray())
            {
                if (behaviour._on)
                    Messages.Send(behaviour, message);
            }
        }

        // Every object goes without messages; registries and queues are emptied.
        internal static void Reset()
        {
            foreach (GameObject go in Objects)
            {
                go._destroyed = true;
                foreach (Component component in go._components)
                    component._destroyed = true;
            }
            Objects.Clear();
            Resources.Clear();
            Scenes.Clear();
            _pendingLoads.Clear();
            _destroys.Clear();
            _startQueue.Clear();
            Quiet = 0;
            Frame = 0;
            Now = 0;
            Scheduler.Clear();
        }
    }
}
