// Stand-in for UnityEngine.AudioSource, AudioClip and AudioListener: no sound; a source records the names of the clips it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        readonly float m_Length;

        /// <summary>
        /// Unity's AudioClip has no public constructor; clips come from assets or AudioClip.Create.
        /// This stub takes a name and a length in seconds directly.
        /// </summary>
        public AudioClip(string name, float length = 1f) { this.name = name; m_Length = length; }

        public float length { get { return m_Length; } }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] float m_Pitch = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] float m_SpatialBlend;
        [SerializeField] float m_MinDistance = 1f;

        [NonSerialized] bool m_Playing;
        [NonSerialized] float m_StartTime;

        [NonSerialized] public readonly List<string> Played = new List<string>();

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public float spatialBlend { get { return m_SpatialBlend; } set { m_SpatialBlend = Mathf.Clamp01(value); } }
        public float minDistance { get { return m_MinDistance; } set { m_MinDistance = value; } }

        // From Play until Stop or Pause, and, when not looping, until the clip's length (scaled time times pitch) has run out.
        public bool isPlaying
        {
            get
            {
                return m_Playing && m_Clip != null && isActiveAndEnabled
                    && (m_Loop || (Time.time - m_StartTime) * m_Pitch < m_Clip.length);
            }
        }

        public void Play()
        {
            if (m_Clip == null) return;
            m_Playing = true;
            m_StartTime = Time.time;
            Played.Add(m_Clip.name);
        }

        public void Stop() { m_Playing = false; }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        /// <summary>
        /// Unlike Unity, volumeScale is ignored and nothing plays: the call only records the clip's
        /// name in Played.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null) Played.Add(clip.name);
        }

        public string Describe()
        {
            string state = isPlaying ? "playing " + m_Clip.name : "silent";
            return "AudioSource " + name + ": " + state + ", volume " + m_Volume + (m_Loop ? ", loop" : "")
                + ", played [" + string.Join(", ", Played) + "]";
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
