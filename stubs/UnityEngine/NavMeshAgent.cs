// Stand-in for UnityEngine.NavMeshAgent (Unity is not available here): there is no NavMesh, so an
// enabled agent walks its object straight to its destination at its speed, turning to face the
// way it walks, once a frame before the behaviours' Update.
using System;

namespace UnityEngine
{
    public sealed class NavMeshAgent : Behaviour
    {
        [SerializeField] private float m_Radius = 0.5f;
        [SerializeField] private float m_Speed = 3.5f;
        [SerializeField] private float m_AngularSpeed = 120f;

        private Vector3 mDestination;
        private bool mHasPath;
        private bool mStopped;
        private Vector3 mVelocity;

        #region Settings
        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public float angularSpeed
        {
            get { return m_AngularSpeed; }
            set { m_AngularSpeed = value; }
        }
        #endregion

        #region Path
        public Vector3 destination
        {
            get { return mHasPath ? mDestination : transform.position; }
            set
            {
                if (!isActiveAndEnabled)
                {
                    Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                    return;
                }
                mDestination = value;
                mHasPath = true;
                mStopped = false;
            }
        }

        /// <summary>Paths are found at once here.</summary>
        public bool pathPending
        {
            get { return false; }
        }

        /// <summary>The straight distance left to the destination (0 without a path).</summary>
        public float remainingDistance
        {
            get { return mHasPath ? Vector3.Distance(transform.position, mDestination) : 0f; }
        }

        public Vector3 velocity
        {
            get { return mVelocity; }
        }

        public void Stop()
        {
            mStopped = true;
            mVelocity = Vector3.zero;
        }

        private void ResetPath()
        {
            mHasPath = false;
            mVelocity = Vector3.zero;
        }
        #endregion

        #region Engine
        internal override void OnEngineAwake()
        {
            Engine.AddTicker(this, Engine.TickPhase.BeforeUpdate);
        }

        /// <summary>An agent that is turned off forgets its path, as in Unity.</summary>
        internal override void OnEngineEnabledChanged()
        {
            if (!isActiveAndEnabled) ResetPath();
        }

        /// <summary>One frame of walking: at most speed × deltaTime nearer, arriving exactly.</summary>
        internal override void OnEngineTick()
        {
            if (!m_Enabled || !mHasPath || mStopped)
            {
                mVelocity = Vector3.zero;
                return;
            }
            Transform tTrans = transform;
            Vector3 tPosition = tTrans.position;
            Vector3 tNext = Vector3.MoveTowards(tPosition, mDestination, m_Speed * Time.deltaTime);
            mVelocity = Time.deltaTime > 0f ? (tNext - tPosition) / Time.deltaTime : Vector3.zero;
            tTrans.position = tNext;

            Vector3 tFlat = new Vector3(tNext.x - tPosition.x, 0f, tNext.z - tPosition.z);
            if (tFlat.sqrMagnitude > 1e-8f)
            {
                tTrans.rotation = Quaternion.LookRotation(tFlat);
            }
            if (tNext == mDestination) mVelocity = Vector3.zero;
        }
        #endregion
    }
}
