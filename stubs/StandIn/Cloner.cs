// Stand-in for Unity's serialisation as Instantiate and JsonUtility use it: which fields are kept, and deep copies of hierarchies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal static class Cloner
    {
        private static readonly Type[] _engineBases = { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        // Unity's serialised fields: public ones not [NonSerialized] and [SerializeField] ones, of
        // types it serialises; of a stand-in type, every field not [NonSerialized], as the engine
        // keeps its own state. The engine base classes hold object state and are left out.
        internal static FieldInfo[] Fields(Type type)
        {
            if (_fields.TryGetValue(type, out FieldInfo[] fields))
                return fields;
            List<FieldInfo> found = new List<FieldInfo>();
            for (Type t = type; !_engineBases.Contains(t); t = t.BaseType)
            {
                found.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serialisable(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly)));
            }
            return _fields[type] = found.ToArray();
        }

        internal static bool Serialisable(Type type)
        {
            if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || typeof(UnityEventBase).IsAssignableFrom(type))
                return true;
            if (type.IsArray)
                return type.GetArrayRank() == 1 && Serialisable(type.GetElementType());
            if (IsList(type))
                return Serialisable(type.GetGenericArguments()[0]);
            return PlainClass(type);
        }

        internal static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        // A [Serializable] class of the game or a library, copied by value.
        internal static bool PlainClass(Type type)
        {
            return type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly
                && !typeof(Delegate).IsAssignableFrom(type) && !typeof(Object).IsAssignableFrom(type);
        }

        // Field initialisers run; a type without a parameterless constructor is made blank.
        internal static object Create(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
        }

        // Copies the hierarchy of a GameObject or component (or an asset alone): references into
        // the copied hierarchy point at the copies, others stay. Then Awake / OnEnable, as for AddComponent.
        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object asset = (Object)Create(original.GetType());
                CopyFields(original, asset, map);
                asset.name = original.name + "(Clone)";
                return asset;
            }
            GameObject copy;
            World.Quiet++;
            try
            {
                copy = CopyTree(source, map);
                foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component).ToArray())
                    CopyFields(pair.Key, pair.Value, map);
                copy.name = source.name + "(Clone)";
                copy.transform.SetParent(parent, false);
                // With no position given, the copy keeps the source's world position even under a
                // parent, whereas Unity's Instantiate with a parent places the copy at the
                // source's local position relative to that parent.
                copy.transform.position = position ?? source.transform.position;
                copy.transform.rotation = rotation ?? source.transform.rotation;
            }
            finally
            {
                World.Quiet--;
            }
            World.RefreshTree(copy);
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name) { layer = source.layer, _activeSelf = source._activeSelf };
            map[source] = copy;
            foreach (Component component in source._components)
            {
                Component copied = component.GetType() == typeof(Transform) ? copy.transform : copy.Attach(component.GetType());
                map[component] = copied;
                if (component is Behaviour behaviour)
                    ((Behaviour)copied)._enabled = behaviour._enabled;
            }
            Transform from = source.transform;
            copy.transform.localPosition = from.localPosition;
            copy.transform.localScale = from.localScale;
            copy.transform.rotation = from.rotation;
            foreach (Transform child in from._children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo field in Fields(from.GetType()))
                field.SetValue(to, Copy(field.GetValue(from), map));
        }

        private static object Copy(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                // A null field stays null, whereas Unity's serialiser turns a null field of a
                // [Serializable] class into a new instance in the clone.
                case null:
                    return null;
                case Object obj:
                    return map.TryGetValue(obj, out object copied) ? copied : obj;
                case UnityEventBase evt:
                    // Only the persistent listeners, their targets and object arguments remapped.
                    UnityEventBase events = (UnityEventBase)Create(evt.GetType());
                    foreach (PersistentCall call in evt._persistent)
                        events._persistent.Add(new PersistentCall((Object)Copy(call.Target, map), call.Method, Copy(call.Argument, map)));
                    return events;
                case Array array:
                    Array items = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                        items.SetValue(Copy(array.GetValue(i), map), i);
                    return items;
                case IList list when IsList(value.GetType()):
                    IList elements = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                        elements.Add(Copy(item, map));
                    return elements;
                case string _:
                // Structs are kept as they are, so object references inside a [Serializable]
                // struct are not redirected to the copies, unlike Unity.
                case ValueType _:
                    return value;
                default:
                    // The copy takes the value's runtime type, so a derived class survives,
                    // whereas Unity's serialiser without [SerializeReference] rebuilds the field's
                    // declared type.
                    object plain = Create(value.GetType());
                    CopyFields(value, plain, map);
                    return plain;
            }
        }
    }
}
