// Internal part of the engine stand-in for Object.Instantiate: a deep copy of a GameObject
// hierarchy. Components are created with their constructors (so private field initializers run),
// then scripts get their public and [SerializeField] fields copied the way Unity serializes them
// (Unity objects, primitives, strings, enums, structs, arrays and List<T>, [Serializable] classes
// of the game) and engine components copy their own state. References to objects inside the
// copied hierarchy point at the copies; all other references are kept. Awake/OnEnable of the
// copies run once the whole copy is made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal sealed class Cloner
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const int MaxDepth = 10;
        private readonly Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        private readonly List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();

        internal static Object Instantiate(Object original)
        {
            if (ReferenceEquals(original, null))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.owner;
            if (source == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Engine.BeginDefer();
            try
            {
                Cloner cloner = new Cloner();
                GameObject root = cloner.CopyTree(source, null);
                root.name = source.name + "(Clone)";
                root.transform.localPosition = source.transform.position;
                root.transform.localRotation = source.transform.rotation;
                cloner.CopyState();
                return original is Component component ? cloner.Map(component) : root;
            }
            finally
            {
                Engine.EndDefer();
            }
        }

        internal Object Map(Object o)
        {
            if (ReferenceEquals(o, null))
            {
                return null;
            }
            return map.TryGetValue(o, out Object copy) ? copy : o;
        }

        internal T Map<T>(T o) where T : Object
        {
            return (T)Map((Object)o);
        }

        private GameObject CopyTree(GameObject source, Transform parent)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.activeSelfFlag = source.activeSelfFlag;
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null)
            {
                go.transform.parentTransform = parent;
                parent.children.Add(go.transform);
            }
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.ToArray())
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component copy = go.AddComponent(c.GetType());
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                CopyTree(child.owner, go.transform);
            }
            return go;
        }

        private void CopyState()
        {
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                if (pair.Key is MonoBehaviour)
                {
                    ((Behaviour)pair.Value).enabledFlag = ((Behaviour)pair.Key).enabledFlag;
                    CopyFields(pair.Key, pair.Value, typeof(MonoBehaviour), 0);
                }
                else
                {
                    pair.Value.CopyFrom(pair.Key, this);
                }
            }
        }

        // Fields Unity serializes: public or [SerializeField], not static/readonly/[NonSerialized].
        private void CopyFields(object source, object target, Type stopAt, int depth)
        {
            for (Type t = source.GetType(); t != null && t != stopAt && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                    {
                        continue;
                    }
                    if (TryCopyValue(f.GetValue(source), f.FieldType, depth, out object value))
                    {
                        f.SetValue(target, value);
                    }
                }
            }
        }

        private bool TryCopyValue(object value, Type type, int depth, out object result)
        {
            result = null;
            if (depth > MaxDepth)
            {
                return false;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                result = Map((Object)value);
                return true;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string))
            {
                result = value;
                return true;
            }
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                Type element = type.GetElementType();
                if (!IsSerializable(element))
                {
                    return false;
                }
                // A null array stays null in the copy here. Unity's serializer keeps no null for a
                // serialized array or List<T> field, so the copy Unity makes gets an empty one.
                if (value == null)
                {
                    return true;
                }
                Array source = (Array)value;
                Array copy = Array.CreateInstance(element, source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    if (TryCopyValue(source.GetValue(i), element, depth + 1, out object item))
                    {
                        copy.SetValue(item, i);
                    }
                }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                if (!IsSerializable(element))
                {
                    return false;
                }
                // A null list stays null here, where the copy Unity makes gets an empty list.
                if (value == null)
                {
                    return true;
                }
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(TryCopyValue(item, element, depth + 1, out object itemCopy) ? itemCopy : null);
                }
                result = copy;
                return true;
            }
            // Every struct is copied whole by value here, [Serializable] or not and private fields
            // included. Unity serializes only [Serializable] structs and its own built-in ones
            // such as Vector3, and then only their serialized fields.
            if (type.IsValueType)
            {
                result = value;
                return true;
            }
            if (IsGameSerializableClass(type))
            {
                // A null field of a [Serializable] class stays null in this stub. Unity's
                // serializer keeps no null for such a field, so Unity's copy gets a new instance
                // with default values.
                if (value == null)
                {
                    return true;
                }
                object copy;
                try
                {
                    copy = Activator.CreateInstance(type, true);
                }
                catch (MissingMethodException)
                {
                    copy = RuntimeHelpers.GetUninitializedObject(type);
                }
                CopyFields(value, copy, typeof(object), depth + 1);
                result = copy;
                return true;
            }
            return false;
        }

        private static bool IsSerializable(Type type)
        {
            return typeof(Object).IsAssignableFrom(type) || type.IsPrimitive || type.IsEnum || type == typeof(string)
                || type.IsValueType || IsGameSerializableClass(type);
        }

        // [Serializable] classes of the game (the framework's own serializable collections are
        // not serialized by Unity).
        private static bool IsGameSerializableClass(Type type)
        {
            return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
                && type.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(type)
                && (type.Namespace == null || !type.Namespace.StartsWith("System"));
        }
    }
}
