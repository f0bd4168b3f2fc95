// Stand-in for Unity's legacy Animation (Unity is not available here): named clips whose lengths
// come from the prefab play in the frame loop, a clip that does not loop ends at its length (then
// isPlaying is false), and the clips' animation events are sent as messages. Only the local
// position curves that a prefab gives a clip (m_Curves) are sampled; SetCurve keeps just the length.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour, IEnumerable
    {
        [SerializeField] private AnimationClip m_Animation;
        [SerializeField] private AnimationClip[] m_Animations = new AnimationClip[0];
        [SerializeField] private AnimationCullingType m_CullingType = AnimationCullingType.BasedOnRenderers;

        private readonly List<AnimationState> mStates = new List<AnimationState>();

        #region Settings
        public AnimationCullingType cullingType
        {
            get { return m_CullingType; }
            set { m_CullingType = value; }
        }
        #endregion

        #region States
        /// <summary>One state for each clip (the default clip and the list), made when first needed.</summary>
        private List<AnimationState> States
        {
            get
            {
                if (m_Animation != null && !HasStateOf(m_Animation)) AddState(m_Animation, m_Animation.name);
                foreach (AnimationClip tClip in m_Animations)
                {
                    if (tClip != null && !HasStateOf(tClip)) AddState(tClip, tClip.name);
                }
                return mStates;
            }
        }

        private bool HasStateOf(AnimationClip pClip)
        {
            foreach (AnimationState tState in mStates)
            {
                if (ReferenceEquals(tState.clip, pClip)) return true;
            }
            return false;
        }

        private void AddState(AnimationClip pClip, string pName)
        {
            AnimationState tState = new AnimationState(pClip, pName);
            tState.wrapMode = pClip.wrapMode;
            mStates.Add(tState);
        }

        /// <summary>The state of a clip by name, or null.</summary>
        public AnimationState this[string pName]
        {
            get
            {
                foreach (AnimationState tState in States)
                {
                    if (tState.name == pName) return tState;
                }
                return null;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new List<AnimationState>(States).GetEnumerator();
        }

        public AnimationClip GetClip(string pName)
        {
            AnimationState tState = this[pName];
            return tState == null ? null : tState.clip;
        }

        public void AddClip(AnimationClip pClip, string pNewName)
        {
            if (pClip == null || pNewName == null) return;
            AnimationState tOld = this[pNewName];
            if (tOld != null) mStates.Remove(tOld);
            AddState(pClip, pNewName);
            if (Array.IndexOf(m_Animations, pClip) < 0)
            {
                // kept in the serialized list too, so that a copy of the object has the clip
                AnimationClip[] tClips = new AnimationClip[m_Animations.Length + 1];
                m_Animations.CopyTo(tClips, 0);
                tClips[m_Animations.Length] = pClip;
                m_Animations = tClips;
            }
        }
        #endregion

        #region Playing
        public bool isPlaying
        {
            get
            {
                foreach (AnimationState tState in States)
                {
                    if (tState.enabled) return true;
                }
                return false;
            }
        }

        public bool IsPlaying(string pName)
        {
            AnimationState tState = this[pName];
            return tState != null && tState.enabled;
        }

        /// <summary>Plays the default clip.</summary>
        public bool Play()
        {
            if (m_Animation == null) return false;
            return Play(m_Animation.name);
        }

        /// <summary>
        /// Plays the named state from its current time (a stopped state is at its start), stopping
        /// the others.
        /// </summary>
        public bool Play(string pName)
        {
            AnimationState tState = this[pName];
            if (tState == null)
            {
                Debug.LogWarning("The animation state " + pName + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + pName + "' or call this function only for existing animations.");
                return false;
            }
            foreach (AnimationState tOther in States)
            {
                if (tOther != tState) tOther.StopState();
            }
            tState.enabled = true;
            return true;
        }

        public void CrossFade(string pName)
        {
            Play(pName);
        }

        /// <summary>Stops every state and rewinds it.</summary>
        public void Stop()
        {
            foreach (AnimationState tState in States) tState.StopState();
        }

        public void Stop(string pName)
        {
            AnimationState tState = this[pName];
            if (tState != null) tState.StopState();
        }

        public void Rewind()
        {
            foreach (AnimationState tState in States) tState.time = 0f;
        }
        #endregion

        #region Engine
        internal override void OnEngineAwake()
        {
            Engine.AddTicker(this, Engine.TickPhase.AfterUpdate);
        }

        /// <summary>Advances the playing states by the frame's time; a clip that does not loop ends at its length.</summary>
        internal override void OnEngineTick()
        {
            if (!m_Enabled) return;
            float tDeltaTime = Time.deltaTime;
            List<AnimationEvent> tEvents = new List<AnimationEvent>();
            foreach (AnimationState tState in States.ToArray())
            {
                if (tState.enabled) Advance(tState, tDeltaTime, tEvents);
            }
            foreach (AnimationEvent tEvent in tEvents)
            {
                if (mDestroyed || mGameObject == null) break;
                mGameObject.SendMessage(tEvent.functionName, null, SendMessageOptions.RequireReceiver);
            }
        }

        private void Advance(AnimationState pState, float pDeltaTime, List<AnimationEvent> pEvents)
        {
            float tLength = pState.length;
            float tFrom = pState.time;
            float tTo = tFrom + pDeltaTime * pState.speed;
            WrapMode tMode = pState.wrapMode;
            AnimationClip tClip = pState.clip;

            if (tMode == WrapMode.Loop)
            {
                if (tLength > 0f && tTo > tFrom) CollectLooped(tClip, tFrom, tTo, tLength, pEvents);
                pState.time = tTo;
                ApplyCurves(tClip, tLength > 0f ? Mathf.Repeat(tTo, tLength) : 0f);
                return;
            }
            // Once, Default: the state stops at the end and goes back to the start
            if (tTo >= tLength)
            {
                Collect(tClip, tFrom, tLength, true, pEvents);
                ApplyCurves(tClip, tLength);
                pState.StopState();
            }
            else
            {
                Collect(tClip, tFrom, tTo, false, pEvents);
                pState.time = tTo;
                ApplyCurves(tClip, tTo);
            }
        }

        /// <summary>Sets the local position axes that the clip's curves drive, at the clip time.</summary>
        private void ApplyCurves(AnimationClip pClip, float pTime)
        {
            if (pClip == null) return;
            foreach (AnimationClipCurve tCurve in pClip.curves)
            {
                Transform tTarget = string.IsNullOrEmpty(tCurve.path) ? transform : transform.Find(tCurve.path);
                if (tTarget == null || tCurve.curve == null) continue;
                Vector3 tPosition = tTarget.localPosition;
                float tValue = tCurve.curve.Evaluate(pTime);
                if (tCurve.property == "localPosition.x") tPosition.x = tValue;
                else if (tCurve.property == "localPosition.y") tPosition.y = tValue;
                else if (tCurve.property == "localPosition.z") tPosition.z = tValue;
                tTarget.localPosition = tPosition;
            }
        }

        /// <summary>The events with pFrom &lt;= time &lt; pTo (or &lt;= pTo at the end of the clip).</summary>
        private static void Collect(AnimationClip pClip, float pFrom, float pTo, bool pIncludeEnd, List<AnimationEvent> pEvents)
        {
            if (pClip == null) return;
            List<AnimationEvent> tSorted = new List<AnimationEvent>(pClip.events);
            tSorted.Sort(delegate(AnimationEvent pA, AnimationEvent pB) { return pA.time.CompareTo(pB.time); });
            foreach (AnimationEvent tEvent in tSorted)
            {
                if (tEvent.time >= pFrom && (tEvent.time < pTo || (pIncludeEnd && tEvent.time <= pTo))) pEvents.Add(tEvent);
            }
        }

        private static void CollectLooped(AnimationClip pClip, float pFrom, float pTo, float pLength, List<AnimationEvent> pEvents)
        {
            float tRemaining = pTo - pFrom;
            float tPosition = Mathf.Repeat(pFrom, pLength);
            for (int i = 0; i < 1000 && tRemaining > 0f; ++i)
            {
                float tSegment = Math.Min(tRemaining, pLength - tPosition);
                Collect(pClip, tPosition, tPosition + tSegment, false, pEvents);
                tRemaining -= tSegment;
                tPosition = 0f;
            }
        }
        #endregion
    }

    /// <summary>The playing state of one clip in an Animation.</summary>
    public sealed class AnimationState
    {
        private readonly AnimationClip mClip;
        private readonly string mName;
        private float mTime;

        internal AnimationState(AnimationClip pClip, string pName)
        {
            mClip = pClip;
            mName = pName;
            speed = 1f;
        }

        /// <summary>Whether the state is playing.</summary>
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public float speed { get; set; }

        public float time
        {
            get { return mTime; }
            set { mTime = value; }
        }

        public float normalizedTime
        {
            get { return length > 0f ? mTime / length : 0f; }
            set { mTime = value * length; }
        }

        public float length
        {
            get { return mClip == null ? 0f : mClip.length; }
        }

        public AnimationClip clip
        {
            get { return mClip; }
        }

        public string name
        {
            get { return mName; }
        }

        internal void StopState()
        {
            enabled = false;
            mTime = 0f;
        }
    }

    /// <summary>
    /// A clip: its name, length in seconds, wrap mode, events, and the position curves a prefab
    /// gives it (SetCurve keeps just the length).
    /// </summary>
    public sealed class AnimationClip : Object
    {
        [SerializeField] private float m_Length;
        [SerializeField] private WrapMode m_WrapMode = WrapMode.Default;
        [SerializeField] private AnimationEvent[] m_Events = new AnimationEvent[0];
        [SerializeField] private AnimationClipCurve[] m_Curves = new AnimationClipCurve[0];

        public AnimationClip()
        {
        }

        public float length
        {
            get { return m_Length; }
        }

        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; }
        }

        public AnimationEvent[] events
        {
            get { return (AnimationEvent[])m_Events.Clone(); }
        }

        internal AnimationClipCurve[] curves
        {
            get { return m_Curves; }
        }

        /// <summary>A curve sets the clip's length to its last key; the values are not kept.</summary>
        public void SetCurve(string pRelativePath, Type pType, string pPropertyName, AnimationCurve pCurve)
        {
            if (pCurve == null) return;
            foreach (Keyframe tKey in pCurve.keys)
            {
                if (tKey.time > m_Length) m_Length = tKey.time;
            }
        }
    }

    /// <summary>A curve of a clip: a local position axis ("localPosition.x") of the object at the path below the animated one.</summary>
    [Serializable]
    internal sealed class AnimationClipCurve
    {
        public string path = string.Empty;
        public string property = string.Empty;
        public AnimationCurve curve = new AnimationCurve();
    }

    /// <summary>A message sent to the animated object when a clip passes the event's time.</summary>
    [Serializable]
    public sealed class AnimationEvent
    {
        public string functionName = string.Empty;
        public float time;

        public AnimationEvent()
        {
        }
    }

    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        Default = 0,
    }

    public enum AnimationCullingType
    {
        AlwaysAnimate = 0,
        BasedOnRenderers = 1,
    }
}
