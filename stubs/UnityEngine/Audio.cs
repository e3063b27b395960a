// Stand-in for the engine's audio: no sound is played. AudioSource keeps clip, loop, volume (held
// in 0..1 as the engine does), pitch and priority as state; Play marks it playing until Stop, or,
// for a clip that does not loop, until the clip's length in game time has passed (stand-in clips
// have no samples, so a length of 0). AudioClip is an opaque reference.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length
        {
            get { return 0f; }
        }
    }

    public sealed class AudioSource : Behaviour
    {
        private float m_Volume = 1f;
        private bool m_Playing;
        private double m_PlayStart;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1f;
        public int priority { get; set; } = 128;

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool isPlaying
        {
            get
            {
                if (!m_Playing) return false;
                if (loop) return true;
                return clip != null && Time.s_Clock - m_PlayStart < clip.length;
            }
        }

        public void Play()
        {
            if (clip == null) return;
            m_Playing = true;
            m_PlayStart = Time.s_Clock;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        internal override void CopyEngineState(Component source)
        {
            base.CopyEngineState(source);
            var s = (AudioSource)source;
            clip = s.clip;
            loop = s.loop;
            pitch = s.pitch;
            priority = s.priority;
            m_Volume = s.m_Volume;
        }
    }
}
