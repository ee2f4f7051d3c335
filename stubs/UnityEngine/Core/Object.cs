// Stand-in for UnityEngine.Object: the base of every engine object.
using System.Linq;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// As in Unity, a destroyed object compares equal to null and tests false, but destruction here
    /// only sets a flag, and Destroy hands the object to World for later removal.
    /// </summary>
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

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, position, rotation);
        }

        // At the end of the frame.
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj)
                World.DestroyLater(obj, t);
        }

        // Unity keeps only roots; for a child it warns and does nothing.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go is null)
                return;
            if (go.transform.parent != null)
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            else
                go._keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return World.Found<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return World.Found<T>().ToArray();
        }
    }
}
