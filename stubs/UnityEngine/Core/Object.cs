// Stand-in for UnityEngine.Object: the base of every engine object.
using System;

namespace UnityEngine
{
    public class Object
    {
        private string _name;

        // Set by Destroy: a destroyed object compares equal to null, as in Unity.
        internal bool _destroyed;

        // A component's name is its GameObject's name, as in Unity.
        public string name
        {
            get { return this is Component component ? component.gameObject?._name : _name; }
            set
            {
                if (this is Component component && (object)component.gameObject != null)
                    component.gameObject._name = value;
                else
                    _name = value;
            }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private static bool IsNull(Object o)
        {
            return (object)o == null || o._destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            if (IsNull(x) || IsNull(y))
                return IsNull(x) && IsNull(y);
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        // stand-in: filled in later
        public static T Instantiate<T>(T original) where T : Object
        {
            return default;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return default;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return default;
        }

        public static void Destroy(Object obj)
        {
        }

        public static void Destroy(Object obj, float t)
        {
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return default;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.Empty<T>();
        }
    }
}
