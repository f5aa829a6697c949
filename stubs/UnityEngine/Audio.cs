// Stand-in for the Unity engine (not rebuilt): audio clips, sources and the listener's output,
// lights and animations (nothing is heard or drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public readonly float[] samples;
        public readonly int frequency;

        public AudioClip(string name, float[] samples, int frequency)
        {
            this.name = name;
            this.samples = samples;
            this.frequency = frequency;
        }

        public float length => samples.Length / (float)frequency;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        internal float playedAt = -1;

        public void Play() => playedAt = Engine.time;
        public void Stop() => playedAt = -1;
    }

    public static class AudioListener
    {
        // The last samples of the clips playing now, mixed (the same on each channel).
        public static void GetOutputData(float[] samples, int channel)
        {
            Array.Clear(samples);
            foreach (var source in Engine.All<AudioSource>())
            {
                if (source.playedAt < 0 || source.clip == null) continue;
                var clip = source.clip.samples;
                int end = (int)((Engine.time - source.playedAt) * source.clip.frequency);
                for (int i = 0; i < samples.Length; i++)
                {
                    int k = end - samples.Length + i;
                    if (k < 0 || (!source.loop && k >= clip.Length)) continue;
                    samples[i] += clip[k % clip.Length] * source.volume;
                }
            }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public enum WrapMode { Default, Loop }

    public class AnimationState
    {
        public WrapMode wrapMode;
        /// <summary>
        /// Every state here is one second long; in Unity the length comes from the clip.
        /// </summary>
        public float length = 1;
    }

    public class Animation : Behaviour
    {
        public readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
        public string playing;
        public AnimationState this[string name] => clips[name];
        /// <summary>
        /// This only records the name; Unity's Play starts the clip and returns a bool.
        /// </summary>
        public void Play(string name) => playing = name;
    }
}
