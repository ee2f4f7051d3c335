// Stand-in for the Unity player's timed work: coroutines, Invoke timers and animation events, run on game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace StandIn
{
    internal static class Scheduler
    {
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<(MonoBehaviour owner, string method, double due)> _timers = new List<(MonoBehaviour, string, double)>();
        private static readonly List<(Animator animator, string trigger, string function, double due)> _cues = new List<(Animator, string, string, double)>();

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            _timers.Add((owner, method, World.Now + time));
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            _timers.RemoveAll(t => ReferenceEquals(t.owner, owner) && (method == null || t.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return _timers.Any(t => ReferenceEquals(t.owner, owner) && (method == null || t.method == method));
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { _owner = owner, _root = routine };
            coroutine._stack.Push(routine);
            _coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        // routine null: all of the owner's.
        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine coroutine in _coroutines.Where(c => ReferenceEquals(c._owner, owner) && (routine == null || c._root == routine)))
                coroutine._done = true;
        }

        // Runs until the next yield; a yielded IEnumerator runs nested, at once.
        private static void Advance(Coroutine coroutine)
        {
            while (!coroutine._done)
            {
                IEnumerator top = coroutine._stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Messages.Log(e);
                    coroutine._done = true;
                    return;
                }
                if (!more)
                {
                    coroutine._stack.Pop();
                    coroutine._done = coroutine._stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    coroutine._stack.Push(nested);
                    continue;
                }
                coroutine._wait = top.Current;
                coroutine._frame = World.Frame;
                coroutine._wakeAt = World.Now + (top.Current is WaitForSeconds wait ? wait._seconds : 0f);
                return;
            }
        }

        // Ready at a later frame than the yield, once what it waits on is done.
        private static bool Ready(Coroutine coroutine)
        {
            if (World.Frame <= coroutine._frame)
                return false;
            switch (coroutine._wait)
            {
                case WaitForSeconds _:
                    return World.Due(coroutine._wakeAt);
                case AsyncOperation operation:
                    return operation.isDone;
                case Coroutine other:
                    return other._done;
                default:
                    return true;
            }
        }

        internal static void AddCues(Animator animator, string trigger)
        {
            if (_cues.Any(c => ReferenceEquals(c.animator, animator) && c.trigger == trigger))
                return;
            foreach (AnimationEventCue cue in animator._events.Where(e => e.Trigger == trigger))
                _cues.Add((animator, trigger, cue.Function, World.Now + cue.Delay));
        }

        // The frame's coroutines, Invoke timers and animation events, each in its order.
        internal static void Run()
        {
            _coroutines.RemoveAll(c => c._done || !c._owner);
            foreach (Coroutine coroutine in _coroutines.ToArray())
            {
                if (!coroutine._done && coroutine._owner && Ready(coroutine))
                    Advance(coroutine);
            }

            var timers = _timers.Where(t => World.Due(t.due)).OrderBy(t => t.due).ToArray();
            _timers.RemoveAll(t => World.Due(t.due));
            foreach (var timer in timers)
            {
                // A timer whose method does not exist is dropped without a word here, because
                // Messages.Send only returns false; Unity logs an error that the method couldn't
                // be called.
                if (timer.owner)
                    Messages.Send(timer.owner, timer.method);
            }

            foreach (Animator animator in World.Found<Animator>().Where(a => a._enabled && !a._begun).ToArray())
            {
                animator._begun = true;
                AddCues(animator, null);
            }
            var cues = _cues.Where(c => World.Due(c.due)).OrderBy(c => c.due).ToArray();
            _cues.RemoveAll(c => World.Due(c.due));
            foreach (var cue in cues.Where(c => c.animator && c.animator.gameObject.activeInHierarchy))
                cue.animator.gameObject.SendMessage(cue.function, null, SendMessageOptions.DontRequireReceiver);
        }

        internal static void Clear()
        {
            _coroutines.Clear();
            _timers.Clear();
            _cues.Clear();
        }
    }
}
