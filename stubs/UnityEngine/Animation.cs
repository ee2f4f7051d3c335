// Stand-in for UnityEngine.Animator: parameters are recorded; clip events come from EngineHost.AddAnimationEvent.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        // The clips' events, given by the prefab and copied with it.
        internal List<AnimationEventCue> _events = new List<AnimationEventCue>();
        [NonSerialized]
        internal bool _begun;
        internal readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        internal readonly List<string> _triggers = new List<string>();

        // The trigger's clip events start now, unless they are already under way.
        public void SetTrigger(string name)
        {
            _triggers.Add(name);
            Scheduler.AddCues(this, name);
        }

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }
    }

    // An animation event: after the trigger (null: when the object starts), the function is sent
    // to the object's scripts after the delay.
    [Serializable]
    internal class AnimationEventCue
    {
        public string Trigger;
        public string Function;
        public float Delay;
    }
}
