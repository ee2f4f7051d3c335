// Stand-in for UnityEngine.GameObject: an object in a scene, holding a Transform and components.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// The Transform stays at component index zero, and lookups walk _components and the
    /// Transform's children, as in Unity; objects under a prefab root get no messages.
    /// </summary>
    public sealed class GameObject : Object
    {
        // The Transform first, then the components in the order they were added.
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        // A root made by EngineHost.CreatePrefab.
        internal bool _prefab;
        // DontDestroyOnLoad.
        internal bool _keep;

        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Attach(typeof(Transform));
            World.Objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)_components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer { get; set; }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (transform._parent is null || transform._parent.gameObject.activeInHierarchy); }
        }

        // Under a prefab root: no messages, not found.
        internal bool Inert
        {
            get { return transform.Root.gameObject._prefab; }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            _activeSelf = value;
            World.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Attach(typeof(T));
            if (component is MonoBehaviour behaviour)
                World.Refresh(behaviour);
            return component;
        }

        // A new component without messages; a RectTransform replaces the Transform, as in Unity.
        internal Component Attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component._gameObject = this;
            // Unity swaps the Transform for a RectTransform in place; here the new component takes
            // over position, scale, rotation, children and parent, and the old Transform is marked
            // destroyed.
            if (component is RectTransform rect && _components.Count > 0)
            {
                Transform old = transform;
                rect.localPosition = old.localPosition;
                rect.localScale = old.localScale;
                rect.rotation = old.rotation;
                rect._children.AddRange(old._children);
                foreach (Transform child in rect._children)
                    child._parent = rect;
                rect._parent = old._parent;
                if (old._parent is not null)
                    old._parent._children[old._parent._children.IndexOf(old)] = rect;
                _components[0] = rect;
                old._destroyed = true;
            }
            else
            {
                _components.Add(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return _components.OfType<T>().ToArray();
        }

        // Unity looks only at active objects here.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            found.AddRange(_components.OfType<T>());
            foreach (Transform child in transform._children)
                child.gameObject.Collect(found, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t._parent)
            {
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T found)
                    return found;
            }
            return default;
        }

        // To every script of an active object, enabled or not.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            // Objects under a prefab root get nothing here, and no missing-receiver error is
            // logged even with RequireReceiver.
            if (!activeInHierarchy || Inert)
                return;
            bool received = false;
            foreach (MonoBehaviour behaviour in _components.OfType<MonoBehaviour>().ToArray())
                received |= Messages.Send(behaviour, methodName, value, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // By name among live active objects; "A/B" matches a path, "/A/B" one from a root.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject go in World.Live())
            {
                Transform t = go.transform;
                int i = path.Length - 1;
                while (i >= 0 && t != null && path[i] == t.name && (i > 0 || path[0] != ""))
                {
                    t = t._parent;
                    i--;
                }
                if (i < 0 || (i == 0 && path[0] == "" && t == null))
                    return go;
            }
            return null;
        }
    }
}
