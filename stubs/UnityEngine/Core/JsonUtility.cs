// Stand-in for UnityEngine.JsonUtility: JSON into serialisable fields, by Unity's rules.
using System;
using System.Collections;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using StandIn;

namespace UnityEngine
{
    public static class JsonUtility
    {
        // Only the fields Unity serialises, no properties; unknown keys are ignored, enums are numbers.
        private static readonly JsonSerializerOptions _options = new JsonSerializerOptions
        {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UnityFields } }
        };

        private static void UnityFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
                return;
            info.Properties.Clear();
            foreach (FieldInfo field in Cloner.Fields(info.Type))
            {
                JsonPropertyInfo property = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
                property.Get = field.GetValue;
                property.Set = field.SetValue;
                info.Properties.Add(property);
            }
        }

        // Missing keys keep the initialiser's value; invalid JSON throws ArgumentException, as in Unity.
        public static T FromJson<T>(string json)
        {
            try
            {
                T result = JsonSerializer.Deserialize<T>(json, _options);
                Fill(result, 0);
                return result;
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        // Unity's serialiser leaves no serialisable class, array or list null: a missing one is
        // made empty (it nests ten levels at most). The top type needs no [Serializable].
        private static void Fill(object obj, int depth)
        {
            if (obj == null || depth > 10 || (depth > 0 && !Cloner.PlainClass(obj.GetType())))
                return;
            foreach (FieldInfo field in Cloner.Fields(obj.GetType()))
            {
                Type type = field.FieldType;
                object value = field.GetValue(obj);
                if (value == null && (type.IsArray || Cloner.IsList(type) || Cloner.PlainClass(type)))
                {
                    value = type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Cloner.Create(type);
                    field.SetValue(obj, value);
                }
                if (value is IList items)
                {
                    foreach (object item in items)
                        Fill(item, depth + 1);
                }
                else
                {
                    Fill(value, depth + 1);
                }
            }
        }
    }
}
