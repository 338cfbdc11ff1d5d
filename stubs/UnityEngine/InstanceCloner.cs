// A plain stand-in for the Unity engine: the engine's serialization rules and Instantiate's copy.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Which fields the engine serializes: instance fields that are public or [SerializeField], not
    /// readonly, const or [NonSerialized], of a serializable type: primitives, enums, strings,
    /// engine objects, the engine's value structs, [Serializable] classes and structs, and
    /// one-dimensional arrays and List&lt;T&gt; of those (not of arrays or lists).
    /// Delegates, interfaces, dictionaries and properties are never serialized.
    /// </summary>
    internal static class SerializationRules
    {
        private static readonly ConcurrentDictionary<Type, FieldInfo[]> s_fields = new ConcurrentDictionary<Type, FieldInfo[]>();

        public static FieldInfo[] SerializedFields(Type type)
        {
            return s_fields.GetOrAdd(type, t =>
            {
                var chain = new List<Type>();
                for (Type c = t; c != null && c != typeof(object) && c != typeof(ValueType); c = c.BaseType)
                    chain.Insert(0, c);
                return chain.SelectMany(c => c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    .Where(IsSerialized).ToArray();
            });
        }

        private static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                && IsSerializableType(f.FieldType);
        }

        public static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        public static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsElementType(t.GetElementType());
            if (IsList(t))
                return IsElementType(t.GetGenericArguments()[0]);
            // Any struct declared in this namespace counts as serializable here, while the engine
            // serializes only a fixed set of its value types, such as Vector3, Color and Rect.
            if (t.IsValueType && t.Namespace == "UnityEngine")
                return true;
            if (t.IsAbstract || t.IsInterface || t.IsPointer || typeof(Delegate).IsAssignableFrom(t))
                return false;
            return t.IsDefined(typeof(SerializableAttribute), false)
                && !(t.Namespace ?? "").StartsWith("System", StringComparison.Ordinal);
        }

        private static bool IsElementType(Type e) { return !e.IsArray && !IsList(e) && IsSerializableType(e); }
    }

    /// <summary>
    /// Instantiate: copies a GameObject tree. New components run their own field initialisers,
    /// then get the original's serialized fields; references to objects of the copied tree point
    /// into the copy, others are kept. As after the engine's serialization, null strings, lists,
    /// arrays and [Serializable] class fields come out empty rather than null.
    /// </summary>
    internal static class InstanceCloner
    {
        private const int MaxDepth = 10;

        public static Object Clone(Object original)
        {
            if ((object)original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Unlike the engine, which can also instantiate other objects such as
            // ScriptableObjects and materials, this stub throws NotSupportedException for anything
            // that is not a GameObject or a component.
            if ((object)source == null)
                throw new NotSupportedException("Only GameObjects and components can be instantiated.");

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map, 0);
            }
            foreach (GameObject go in copy.Tree())
            {
                go.m_building = false;
                EngineHost.Register(go);
            }
            EngineHost.Refresh(copy);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { m_building = true };
            copy.SetActiveQuietly(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            if ((object)parent != null)
            {
                copy.transform.m_parent = parent;
                parent.m_children.Add(copy.transform);
            }
            foreach (Component c in source.m_components)
            {
                if (c is Transform || c.m_destroyed)
                    continue;
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(component);
                map[c] = component;
            }
            foreach (Transform child in source.transform.m_children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializationRules.SerializedFields(source.GetType()))
                f.SetValue(target, Copy(f.GetValue(source), f.FieldType, map, depth + 1));
        }

        private static object Copy(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (typeof(Object).IsAssignableFrom(type))
                return value is Object o && map.TryGetValue(o, out Object mapped) ? mapped : value;
            if (type == typeof(string))
                return value ?? "";
            if (type.IsPrimitive || type.IsEnum || (type.IsValueType && type.Namespace == "UnityEngine"))
                return value;
            if (depth > MaxDepth)
                return type.IsValueType ? value : null;
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                var source = value as Array;
                Array array = Array.CreateInstance(element, source?.Length ?? 0);
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(Copy(source.GetValue(i), element, map, depth + 1), i);
                return array;
            }
            if (SerializationRules.IsList(type))
            {
                Type element = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                if (value is IList source)
                {
                    foreach (object item in source)
                        list.Add(Copy(item, element, map, depth + 1));
                }
                return list;
            }
            object copy = NewInstance(type);
            if (value != null)
                CopyFields(value, copy, map, depth);
            return copy;
        }

        internal static object NewInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}
