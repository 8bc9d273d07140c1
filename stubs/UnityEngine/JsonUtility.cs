// Stand-in for the Unity engine (UnityEngine): JsonUtility with Unity's field rules, written with System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// JSON as Unity writes it: public fields and [SerializeField] private fields (base class first),
    /// no properties; nested [Serializable] classes, arrays and List&lt;T&gt;; enums as numbers; a null
    /// nested object or array is written empty, a null string as "".
    /// </summary>
    public static class JsonUtility
    {
        private const int MaxDepth = 10;

        /// <summary>The object's fields as JSON.</summary>
        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        /// <summary>The object's fields as JSON, indented when prettyPrint.</summary>
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            using (MemoryStream stream = new MemoryStream())
            {
                JsonWriterOptions options = new JsonWriterOptions
                {
                    Indented = prettyPrint,
                    IndentSize = 4,
                    Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
                };
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
                {
                    WriteObject(writer, obj, obj.GetType(), 0);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>A new T with the fields found in the JSON set (the others keep their initial values).</summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                // When T derives from UnityEngine.Object, Read gives back the null passed here as
                // the existing value, so this stub returns null, unlike Unity, which throws an
                // ArgumentException for such types.
                return (T)Read(doc.RootElement, typeof(T), null, 0);
            }
        }

        private static List<FieldInfo> Fields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && !(typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(JsonUtility).Assembly); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            List<FieldInfo> fields = new List<FieldInfo>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool marked = f.IsPublic || f.IsDefined(typeof(SerializeField), true);
                    if (marked && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType, true))
                    {
                        fields.Add(f);
                    }
                }
            }
            return fields;
        }

        private static bool IsList(Type type, out Type element)
        {
            element = null;
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                element = type.GetElementType();
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                element = type.GetGenericArguments()[0];
            }
            return element != null;
        }

        private static bool Serializable(Type type, bool allowList)
        {
            if (type.IsPrimitive || type == typeof(string) || type.IsEnum || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (IsList(type, out Type element))
            {
                return allowList && Serializable(element, false);
            }
            if (type.Namespace == "UnityEngine" && type.IsValueType)
            {
                return true;
            }
            return !type.IsAbstract && !type.IsInterface && !type.IsGenericType && type.IsDefined(typeof(SerializableAttribute), false);
        }

        private static void WriteObject(Utf8JsonWriter writer, object obj, Type type, int depth)
        {
            writer.WriteStartObject();
            if (depth <= MaxDepth)
            {
                foreach (FieldInfo f in Fields(type))
                {
                    writer.WritePropertyName(f.Name);
                    WriteValue(writer, f.GetValue(obj), f.FieldType, depth + 1);
                }
            }
            writer.WriteEndObject();
        }

        private static void WriteValue(Utf8JsonWriter writer, object value, Type type, int depth)
        {
            if (type == typeof(string))
            {
                writer.WriteStringValue((string)value ?? "");
            }
            else if (type == typeof(bool))
            {
                writer.WriteBooleanValue((bool)value);
            }
            else if (type == typeof(float))
            {
                writer.WriteNumberValue((float)value);
            }
            else if (type == typeof(double))
            {
                writer.WriteNumberValue((double)value);
            }
            else if (type.IsEnum || type.IsPrimitive)
            {
                if (type == typeof(ulong))
                {
                    writer.WriteNumberValue((ulong)value);
                }
                else
                {
                    writer.WriteNumberValue(Convert.ToInt64(value));
                }
            }
            else if (typeof(Object).IsAssignableFrom(type))
            {
                writer.WriteStartObject();
                writer.WriteNumber("instanceID", value is Object o && o ? o.GetInstanceID() : 0);
                writer.WriteEndObject();
            }
            else if (IsList(type, out Type element))
            {
                writer.WriteStartArray();
                if (value != null)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        WriteValue(writer, item, element, depth);
                    }
                }
                writer.WriteEndArray();
            }
            else
            {
                WriteObject(writer, value ?? Activator.CreateInstance(type, true), type, depth);
            }
        }

        private static object Read(JsonElement e, Type type, object existing, int depth)
        {
            if (type == typeof(string))
            {
                return e.ValueKind == JsonValueKind.String ? e.GetString() : e.ValueKind == JsonValueKind.Null ? null : e.GetRawText();
            }
            if (type == typeof(bool))
            {
                return e.ValueKind == JsonValueKind.True;
            }
            if (type.IsEnum)
            {
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.TryGetInt64(out long n) ? n : (long)e.GetDouble());
            }
            if (type.IsPrimitive)
            {
                return Convert.ChangeType(e.TryGetInt64(out long n) && type != typeof(float) && type != typeof(double) ? n : e.GetDouble(), type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return existing;
            }
            if (IsList(type, out Type element))
            {
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                if (e.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        list.Add(Read(item, element, null, depth + 1));
                    }
                }
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, list.Count);
                    list.CopyTo(array, 0);
                    return array;
                }
                return list;
            }
            object obj = existing ?? Activator.CreateInstance(type, true);
            if (e.ValueKind != JsonValueKind.Object || depth > MaxDepth)
            {
                return obj;
            }
            foreach (FieldInfo f in Fields(type))
            {
                if (e.TryGetProperty(f.Name, out JsonElement value))
                {
                    f.SetValue(obj, Read(value, f.FieldType, f.GetValue(obj), depth + 1));
                }
            }
            return obj;
        }
    }
}
