// Stand-in for UnityEngine.Events: UnityEvent and UnityAction, with the listeners added from code and the persistent ones the editor would serialise.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using StandIn;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        // EngineHost.Wire's listeners; Instantiate copies these and not the runtime ones.
        internal readonly List<PersistentCall> _persistent = new List<PersistentCall>();

        // Persistent listeners first, as in Unity; a destroyed target is skipped.
        internal void InvokePersistent(object argument, bool withArgument)
        {
            foreach (PersistentCall call in _persistent.ToArray())
            {
                if (call.Target)
                    call.Invoke(argument, withArgument);
            }
        }
    }

    // A method called by name on a target, with a fixed argument or the event's own.
    internal sealed class PersistentCall
    {
        internal readonly Object Target;
        internal readonly string Method;
        internal readonly object Argument;

        internal PersistentCall(Object target, string method, object argument)
        {
            Target = target;
            Method = method;
            Argument = argument;
        }

        internal void Invoke(object eventArgument, bool withArgument)
        {
            object argument = Argument ?? eventArgument;
            // A method is chosen by its number of parameters rather than by a stored signature.
            // With a fixed argument or an event argument, it looks for a one-parameter method
            // first and falls back to a parameterless one, so a null event argument is still
            // passed to a one-parameter method. Unity calls the exact method and argument mode
            // chosen in the editor.
            MethodInfo method = Argument != null || withArgument ? Messages.Find(Target.GetType(), Method, 1) : null;
            object[] arguments = method != null ? new[] { argument } : null;
            method = method ?? Messages.Find(Target.GetType(), Method, 0);
            if (method == null)
            {
                Debug.LogError("Invalid method data for persistent listener: " + Target.GetType().Name + "." + Method);
                return;
            }
            try
            {
                method.Invoke(Target, arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Throw(e.InnerException);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            _calls.Remove(call);
        }

        public void Invoke()
        {
            InvokePersistent(null, false);
            foreach (UnityAction call in _calls.ToArray())
                call();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            _calls.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            _calls.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0, true);
            foreach (UnityAction<T0> call in _calls.ToArray())
                call(arg0);
        }
    }
}
