// Stand-in for the Unity player's script messages: methods found by name through reflection, as Unity finds them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace StandIn
{
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string, int), MethodInfo> _cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived method of that name and parameter count, of any visibility.
        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            if (_cache.TryGetValue((type, name, parameters), out MethodInfo method))
                return method;
            for (Type t = type; t != null && method == null; t = t.BaseType)
            {
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            }
            return _cache[(type, name, parameters)] = method;
        }

        // Calls the message with the argument when the method takes one, else without; an
        // exception is logged and the loop goes on, as in Unity. False when there is no such method.
        internal static bool Send(object target, string name, object argument = null, bool withArgument = false)
        {
            MethodInfo method = withArgument ? Find(target.GetType(), name, 1) : null;
            object[] arguments = method != null ? new[] { argument } : null;
            method = method ?? Find(target.GetType(), name, 0);
            if (method == null)
                return false;
            try
            {
                method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
            }
            return true;
        }

        internal static void Log(Exception e)
        {
            EngineHost.Log.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }
    }
}
