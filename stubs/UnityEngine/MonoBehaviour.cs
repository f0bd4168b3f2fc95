// Stand-in for UnityEngine.MonoBehaviour and its coroutines (Unity is not available here). The
// Engine calls the messages (Awake, OnEnable, Start, Update, ...) by reflection and steps the
// coroutines in the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken;
        internal bool mStarted;
        internal bool mOnEnableCalled;
        internal readonly List<Coroutine> mCoroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator pRoutine)
        {
            if (pRoutine == null) throw new ArgumentNullException("pRoutine");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return new Coroutine(this, pRoutine) { mDone = true };
            }
            Coroutine tCoroutine = new Coroutine(this, pRoutine);
            Engine.StartCoroutine(tCoroutine);
            return tCoroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine tCoroutine in mCoroutines.ToArray())
            {
                tCoroutine.Stop();
            }
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>
    /// A running coroutine. It resumes in the frame loop once what it yielded is done: null (or an
    /// AsyncOperation, done at once here) the next frame, WaitForSeconds after the time,
    /// WaitForEndOfFrame at the end of the frame, a Coroutine when it finishes.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour mOwner;
        internal readonly IEnumerator mRoutine;
        internal bool mDone;
        internal object mWaitFor;
        internal float mWaitUntil;
        internal int mWaitStamp;

        internal Coroutine(MonoBehaviour pOwner, IEnumerator pRoutine)
        {
            mOwner = pOwner;
            mRoutine = pRoutine;
        }

        internal void Stop()
        {
            mDone = true;
            if (mOwner != null) mOwner.mCoroutines.Remove(this);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float pSeconds)
        {
            mSeconds = pSeconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>An asset operation; here each one is done when it is made.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal AsyncOperation()
        {
        }
    }
}
