// Stand-in for the Spine runtime's Skeleton and skeleton data: animations with durations and timed events, built by the host.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        public Skeleton(SkeletonData data)
        {
            Data = data;
        }

        public SkeletonData Data { get; }
    }

    [Serializable]
    public class SkeletonData
    {
        public List<Animation> Animations = new List<Animation>();

        public Animation FindAnimation(string animationName)
        {
            return Animations.Find(a => a.Name == animationName);
        }
    }

    [Serializable]
    public class Animation
    {
        public string Name;
        public float Duration;
        public List<Event> Events = new List<Event>();
    }

    // A named event at a time of its animation.
    [Serializable]
    public class Event
    {
        public string Name;
        public float Time;
    }
}
