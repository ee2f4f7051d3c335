// Stand-in for UnityEngine's audio types and the UnityEngine.Audio mixer: they hold their values and play nothing.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }

        public void Stop()
        {
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}

namespace UnityEngine.Audio
{
    // EngineHost.CreateAudioMixer fills the snapshots and groups the asset holds.
    public class AudioMixer : Object
    {
        internal readonly List<AudioMixerSnapshot> _snapshots = new List<AudioMixerSnapshot>();
        internal readonly List<AudioMixerGroup> _groups = new List<AudioMixerGroup>();

        public AudioMixerSnapshot FindSnapshot(string name)
        {
            return _snapshots.Find(s => s.name == name);
        }

        // Unity matches a path; here the group's name is the path.
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            return _groups.FindAll(g => g.name.StartsWith(subPath)).ToArray();
        }
    }

    public class AudioMixerSnapshot : Object
    {
        public void TransitionTo(float timeToReach)
        {
        }
    }

    public class AudioMixerGroup : Object
    {
    }
}
