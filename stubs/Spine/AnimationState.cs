// Stand-in for the Spine runtime's AnimationState and TrackEntry: animations played on tracks.
namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    public class AnimationState
    {
        public AnimationState(SkeletonData data)
        {
            Data = data;
        }

        public SkeletonData Data { get; }

        // Raised when an animation reaches its end (each loop, for a looping one).
        public event TrackEntryDelegate Complete;

        // Raised when an animation passes one of its events.
        public event TrackEntryEventDelegate Event;

        // stand-in: filled in later
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return null;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            return null;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return null;
        }
    }

    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }

        public Animation Animation { get; internal set; }

        public bool Loop { get; internal set; }

        // Raised when this entry's animation reaches its end.
        public event TrackEntryDelegate Complete;
    }
}
