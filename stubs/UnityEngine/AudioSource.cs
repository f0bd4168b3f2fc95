// Stand-in for UnityEngine.AudioSource (Unity is not available here): which clip
// plays, for how long and with which settings, advanced in the frame loop; nothing is heard.

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_AudioClip;
        [SerializeField] private bool m_PlayOnAwake = true;
        [SerializeField] private bool m_Loop;

        private bool mPlaying;
        private float mTime;

        #region Settings
        public AudioClip clip
        {
            get { return m_AudioClip; }
            set
            {
                if (m_AudioClip == value) return;
                m_AudioClip = value;
                mPlaying = false;
                mTime = 0f;
            }
        }

        public bool playOnAwake
        {
            get { return m_PlayOnAwake; }
            set { m_PlayOnAwake = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }
        #endregion

        #region Playing
        /// <summary>True from Play until the clip's length has passed (never for a loop) or Stop.</summary>
        public bool isPlaying
        {
            get { return mPlaying; }
        }

        /// <summary>Plays the clip from the start.</summary>
        public void Play()
        {
            if (m_AudioClip == null) return;
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            mTime = 0f;
            mPlaying = true;
        }

        public void Stop()
        {
            mPlaying = false;
            mTime = 0f;
        }

        /// <summary>Plays a clip once on top of the source's own clip; isPlaying does not change.</summary>
        public void PlayOneShot(AudioClip pClip)
        {
            // a one-shot sound leaves the source's own clip playing or not; nothing is heard here
        }
        #endregion

        #region Engine
        internal override void OnEngineAwake()
        {
            Engine.AddTicker(this, Engine.TickPhase.AfterUpdate);
            if (m_PlayOnAwake && m_Enabled) Play();
        }

        /// <summary>Switched off, the source stops; switched on again, it plays if playOnAwake.</summary>
        internal override void OnEngineEnabledChanged()
        {
            if (!isActiveAndEnabled)
            {
                Stop();
            }
            else if (m_PlayOnAwake && !mPlaying)
            {
                Play();
            }
        }

        internal override void OnEngineTick()
        {
            if (!mPlaying || !m_Enabled) return;
            if (m_AudioClip == null)
            {
                Stop();
                return;
            }
            float tLength = m_AudioClip.length;
            mTime += Time.deltaTime;
            if (mTime < tLength) return;
            if (m_Loop && tLength > 0f)
            {
                mTime = Mathf.Repeat(mTime, tLength);
            }
            else
            {
                Stop();
            }
        }
        #endregion
    }
}
