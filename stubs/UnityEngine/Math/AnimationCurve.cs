// Stand-in for UnityEngine.AnimationCurve and Keyframe: a curve linear between its keys.
using System;

namespace UnityEngine
{
    public struct Keyframe
    {
        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }

        public float time { get; set; }

        public float value { get; set; }
    }

    [Serializable]
    public class AnimationCurve
    {
        private Keyframe[] _keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys
        {
            get { return (Keyframe[])_keys.Clone(); }
            set
            {
                _keys = (Keyframe[])value.Clone();
                Array.Sort(_keys, (a, b) => a.time.CompareTo(b.time));
            }
        }

        // Clamped to the first and last keys.
        public float Evaluate(float time)
        {
            if (_keys.Length == 0)
                return 0f;
            if (time <= _keys[0].time)
                return _keys[0].value;
            for (int i = 1; i < _keys.Length; i++)
            {
                if (time <= _keys[i].time)
                {
                    Keyframe a = _keys[i - 1];
                    Keyframe b = _keys[i];
                    // This is a straight line between the two keys. Unity's curve also uses each
                    // key's tangents, so values between keys differ unless those tangents are
                    // linear.
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return _keys[_keys.Length - 1].value;
        }
    }
}
