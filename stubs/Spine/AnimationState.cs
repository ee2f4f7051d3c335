// Stand-in for the Spine runtime's AnimationState and TrackEntry: animations played on tracks.
using System;
using System.Collections.Generic;

namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    public class AnimationState
    {
        // The entry playing on each track (null where none), each with the entries queued after it.
        private readonly List<TrackEntry> _tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data)
        {
            Data = data;
        }

        public SkeletonData Data { get; }

        // Raised when an animation reaches its end (each loop, for a looping one).
        public event TrackEntryDelegate Complete;

        // Raised when an animation passes one of its events.
        public event TrackEntryEventDelegate Event;

        // Plays the animation on the track now, dropping what played and was queued there.
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = NewEntry(trackIndex, animationName, loop);
            while (_tracks.Count <= trackIndex)
                _tracks.Add(null);
            _tracks[trackIndex] = entry;
            return entry;
        }

        // Queues the animation after the track's last entry: it starts delay seconds after that
        // entry started, or, for a delay <= 0, that much after that entry's end.
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                TrackEntry first = SetAnimation(trackIndex, animationName, loop);
                first.TrackTime = -Math.Max(delay, 0f);
                return first;
            }
            while (last.Next != null)
                last = last.Next;
            TrackEntry entry = NewEntry(trackIndex, animationName, loop);
            entry.Delay = delay > 0f ? delay : last.Animation.Duration + delay;
            last.Next = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < _tracks.Count ? _tracks[trackIndex] : null;
        }

        // Advances every track by delta seconds, starting queued entries when due and raising the
        // events and completions passed on the way.
        public void Update(float delta)
        {
            for (int i = 0; i < _tracks.Count; i++)
            {
                TrackEntry entry = _tracks[i];
                if (entry == null)
                    continue;
                entry.TrackTime += delta;
                TrackEntry next = entry.Next;
                if (next != null && entry.TrackTime >= next.Delay)
                {
                    Pass(entry, next.Delay);
                    if (_tracks[i] != entry)
                        continue;
                    next.TrackTime = entry.TrackTime - next.Delay;
                    _tracks[i] = next;
                    entry = next;
                }
                Pass(entry, entry.TrackTime);
            }
        }

        private TrackEntry NewEntry(int trackIndex, string animationName, bool loop)
        {
            Animation animation = Data.FindAnimation(animationName) ?? throw new ArgumentException("Animation not found: " + animationName);
            return new TrackEntry { TrackIndex = trackIndex, Animation = animation, Loop = loop };
        }

        // Raises what lies after the entry's last passed time, up to time; stops if a callback
        // replaces the entry.
        private void Pass(TrackEntry entry, float time)
        {
            float from = entry.PassedTime;
            entry.PassedTime = time;
            float duration = entry.Animation.Duration;
            float start = entry.Loop && duration > 0f ? Math.Max(0f, (float)Math.Floor(from / duration) * duration) : 0f;
            for (; start <= time; start += duration)
            {
                foreach (Event e in entry.Animation.Events)
                {
                    if (start + e.Time > from && start + e.Time <= time)
                    {
                        entry.RaiseEvent(e);
                        Event?.Invoke(entry, e);
                        if (GetCurrent(entry.TrackIndex) != entry)
                            return;
                    }
                }
                if (start + duration > from && start + duration <= time)
                {
                    entry.RaiseComplete();
                    Complete?.Invoke(entry);
                    if (GetCurrent(entry.TrackIndex) != entry)
                        return;
                }
                if (!entry.Loop || duration <= 0f)
                    return;
            }
        }
    }

    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }

        public Animation Animation { get; internal set; }

        public bool Loop { get; internal set; }

        // Seconds played; negative while a queued start is still delayed.
        public float TrackTime { get; internal set; }

        // Raised when this entry's animation reaches its end.
        public event TrackEntryDelegate Complete;

        // Raised when this entry's animation passes one of its events.
        public event TrackEntryEventDelegate Event;

        // The entry queued after this one, and when it starts, in seconds of this one.
        internal TrackEntry Next { get; set; }

        internal float Delay { get; set; }

        // Events and completions are raised up to this time; below 0 so that time 0 counts.
        internal float PassedTime { get; set; } = -1f;

        internal void RaiseEvent(Event e)
        {
            Event?.Invoke(this, e);
        }

        internal void RaiseComplete()
        {
            Complete?.Invoke(this);
        }
    }
}
