// Stand-in for UnityEngine.ParticleSystem (Unity is not available here): the emitter's settings and
// whether it plays (from Play until Stop or, when it does not loop, until its duration has passed);
// no particles are made.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Play and Stop reset a timer and flag on this system and, by default, on every ParticleSystem
    /// below its object, inactive ones included. Each AfterUpdate tick ends a non-looping run at
    /// m_Duration, and deactivating the object stops it. Unlike Unity, IsAlive looks only at that
    /// flag, since no particles exist.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        [SerializeField] private float m_Duration = 5f;
        [SerializeField] private bool m_Looping = true;
        [SerializeField] private bool m_PlayOnAwake = true;
        [SerializeField] private float m_EmissionRate = 10f;

        private bool mPlaying;
        private float mTime;

        #region Settings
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

        public float emissionRate
        {
            get { return m_EmissionRate; }
            set { m_EmissionRate = value; }
        }
        #endregion

        #region Playing
        public bool isPlaying
        {
            get { return mPlaying; }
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

        public bool IsAlive()
        {
            return mPlaying;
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
            mTime = 0f;
            mPlaying = true;
        }

        private void StopOne()
        {
            mPlaying = false;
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
            mTime += Time.deltaTime;
            if (!m_Looping && mTime >= m_Duration) StopOne();
        }
        #endregion
    }
}
