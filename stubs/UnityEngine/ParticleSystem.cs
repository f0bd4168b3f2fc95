// Stand-in for UnityEngine.ParticleSystem (Unity is not available here): the emitter's settings and
// whether it plays (from Play until Stop or, when it does not loop, until its duration has passed);
// no particles are made.
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [SerializeField] private float m_Duration = 5f;
        [SerializeField] private bool m_Looping = true;
        [SerializeField] private bool m_PlayOnAwake = true;
        [SerializeField] private float m_StartDelay;
        [SerializeField] private float m_StartLifetime = 5f;
        [SerializeField] private float m_StartSpeed = 5f;
        [SerializeField] private float m_StartSize = 1f;
        [SerializeField] private float m_StartRotation;
        [SerializeField] private Color m_StartColor = new Color(1f, 1f, 1f, 1f);
        [SerializeField] private float m_GravityModifier;
        [SerializeField] private float m_EmissionRate = 10f;
        [SerializeField] private bool m_EnableEmission = true;
        [SerializeField] private int m_MaxParticles = 1000;
        [SerializeField] private float m_PlaybackSpeed = 1f;

        private bool mPlaying;
        private bool mPaused;
        private float mTime;

        #region Settings
        public float duration
        {
            get { return m_Duration; }
        }

        public bool loop
        {
            get { return m_Looping; }
            set { m_Looping = value; }
        }

        public bool playOnAwake
        {
            get { return m_PlayOnAwake; }
            set { m_PlayOnAwake = value; }
        }

        public float startDelay
        {
            get { return m_StartDelay; }
            set { m_StartDelay = value; }
        }

        public float startLifetime
        {
            get { return m_StartLifetime; }
            set { m_StartLifetime = value; }
        }

        public float startSpeed
        {
            get { return m_StartSpeed; }
            set { m_StartSpeed = value; }
        }

        public float startSize
        {
            get { return m_StartSize; }
            set { m_StartSize = value; }
        }

        public float startRotation
        {
            get { return m_StartRotation; }
            set { m_StartRotation = value; }
        }

        public Color startColor
        {
            get { return m_StartColor; }
            set { m_StartColor = value; }
        }

        public float gravityModifier
        {
            get { return m_GravityModifier; }
            set { m_GravityModifier = value; }
        }

        public float emissionRate
        {
            get { return m_EmissionRate; }
            set { m_EmissionRate = value; }
        }

        public bool enableEmission
        {
            get { return m_EnableEmission; }
            set { m_EnableEmission = value; }
        }

        public int maxParticles
        {
            get { return m_MaxParticles; }
            set { m_MaxParticles = value; }
        }

        public float playbackSpeed
        {
            get { return m_PlaybackSpeed; }
            set { m_PlaybackSpeed = value; }
        }

        /// <summary>No particles are made here.</summary>
        public int particleCount
        {
            get { return 0; }
        }
        #endregion

        #region Playing
        public bool isPlaying
        {
            get { return mPlaying; }
        }

        public bool isPaused
        {
            get { return mPaused; }
        }

        public bool isStopped
        {
            get { return !mPlaying && !mPaused; }
        }

        /// <summary>Seconds since Play.</summary>
        public float time
        {
            get { return mTime; }
            set { mTime = Math.Max(0f, value); }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool pWithChildren)
        {
            ForEach(pWithChildren, delegate(ParticleSystem pSystem) { pSystem.PlayOne(); });
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool pWithChildren)
        {
            ForEach(pWithChildren, delegate(ParticleSystem pSystem) { pSystem.StopOne(); });
        }

        public void Pause()
        {
            Pause(true);
        }

        public void Pause(bool pWithChildren)
        {
            ForEach(pWithChildren, delegate(ParticleSystem pSystem)
            {
                if (!pSystem.mPlaying) return;
                pSystem.mPlaying = false;
                pSystem.mPaused = true;
            });
        }

        public void Clear()
        {
        }

        public void Clear(bool pWithChildren)
        {
        }

        public void Emit(int pCount)
        {
        }

        public void Simulate(float pTime)
        {
            mTime += pTime;
        }

        public bool IsAlive()
        {
            return mPlaying;
        }

        public bool IsAlive(bool pWithChildren)
        {
            bool tAlive = false;
            ForEach(pWithChildren, delegate(ParticleSystem pSystem) { tAlive |= pSystem.mPlaying; });
            return tAlive;
        }

        private void ForEach(bool pWithChildren, Action<ParticleSystem> pAction)
        {
            if (!pWithChildren || mGameObject == null)
            {
                pAction(this);
                return;
            }
            foreach (ParticleSystem tSystem in mGameObject.GetComponentsInChildren<ParticleSystem>(true)) pAction(tSystem);
        }

        private void PlayOne()
        {
            if (!mPaused) mTime = 0f;
            mPaused = false;
            mPlaying = true;
        }

        private void StopOne()
        {
            mPlaying = false;
            mPaused = false;
            mTime = 0f;
        }
        #endregion

        #region Engine
        internal override void OnEngineAwake()
        {
            Engine.AddTicker(this, Engine.TickPhase.AfterUpdate);
            if (m_PlayOnAwake) PlayOne();
        }

        internal override void OnEngineEnabledChanged()
        {
            if (mGameObject == null || !mGameObject.activeInHierarchy) StopOne();
            else if (m_PlayOnAwake && !mPlaying) PlayOne();
        }

        internal override void OnEngineTick()
        {
            if (!mPlaying) return;
            mTime += Time.deltaTime * m_PlaybackSpeed;
            if (!m_Looping && mTime >= m_StartDelay + m_Duration) StopOne();
        }
        #endregion
    }
}
