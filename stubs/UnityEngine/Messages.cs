// Internal part of the engine stand-in (no Unity counterpart): finds script messages by name on a
// script's type and its base types up to MonoBehaviour, private ones included, caches the lookups
// and calls them. A message that returns IEnumerator is started as a coroutine, and an exception
// thrown by a script is logged (as Unity's console would show it) without stopping the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        // Methods of that name taking at most one parameter, most derived type first.
        internal static MethodInfo[] Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo[] found))
            {
                return found;
            }
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                    {
                        list.Add(m);
                    }
                }
            }
            found = list.ToArray();
            cache[(type, name)] = found;
            return found;
        }

        internal static MethodInfo FindNoArg(Type type, string name)
        {
            foreach (MethodInfo m in Find(type, name))
            {
                if (m.GetParameters().Length == 0)
                {
                    return m;
                }
            }
            return null;
        }

        internal static bool Call(MonoBehaviour target, string name)
        {
            return Call(target, name, null, false);
        }

        // Calls the one-parameter form that accepts arg (when an argument is given), else the
        // parameterless form. Returns whether the script has such a message.
        internal static bool Call(MonoBehaviour target, string name, object arg, bool hasArg)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            if (methods.Length == 0)
            {
                return false;
            }
            if (hasArg)
            {
                foreach (MethodInfo m in methods)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && Accepts(ps[0].ParameterType, arg))
                    {
                        Invoke(target, m, new object[] { arg });
                        return true;
                    }
                }
            }
            foreach (MethodInfo m in methods)
            {
                if (m.GetParameters().Length == 0)
                {
                    Invoke(target, m, null);
                    return true;
                }
            }
            Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ": no overload takes "
                + (hasArg ? "an argument of type " + (arg == null ? "null" : arg.GetType().Name) : "no parameters") + ".");
            return true;
        }

        internal static void Invoke(MonoBehaviour target, MethodInfo method, object[] args)
        {
            object result;
            try
            {
                result = method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return;
            }
            if (result is IEnumerator routine && !target.destroyed)
            {
                Engine.StartCoroutine(target, routine, null);
            }
        }

        // For StartCoroutine(string): the iterator made by the named parameterless method.
        internal static IEnumerator CallForEnumerator(MonoBehaviour target, string name)
        {
            MethodInfo m = FindNoArg(target.GetType(), name);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                return null;
            }
            try
            {
                return (IEnumerator)m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        private static bool Accepts(Type parameterType, object arg)
        {
            if (arg == null)
            {
                return !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null;
            }
            return parameterType.IsInstanceOfType(arg);
        }
    }
}
