// Stand-in for the Unity engine (UnityEngine): an audio device that keeps what was played and for how long it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public bool loop { get; set; }
        [field: SerializeField] public bool mute { get; set; }

        // Names of the clips started on this source, oldest first (Play and PlayOneShot).
        public List<string> played { get; } = new List<string>();

        [NonSerialized] float oneShotsEnd = float.MinValue;

        public void Play()
        {
            if (clip == null) return;
            played.Add(clip.name);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null) return;
            played.Add(clip.name);
            oneShotsEnd = Math.Max(oneShotsEnd, Time.time + clip.length);
        }

        public void Stop()
        {
            oneShotsEnd = float.MinValue;
        }
    }
}
