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

        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator pRoutine)
        {
            if (pRoutine == null) throw new ArgumentNullException("pRoutine");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return new Coroutine(this, pRoutine, null) { mDone = true };
            }
            Coroutine tCoroutine = new Coroutine(this, pRoutine, null);
            Engine.StartCoroutine(tCoroutine);
            return tCoroutine;
        }

        public Coroutine StartCoroutine(string pMethodName)
        {
            return StartCoroutine(pMethodName, null);
        }

        public Coroutine StartCoroutine(string pMethodName, object pValue)
        {
            object tResult = Engine.InvokeMethod(this, pMethodName, pValue);
            IEnumerator tRoutine = tResult as IEnumerator;
            if (tRoutine == null) return null;
            Coroutine tCoroutine = StartCoroutine(tRoutine);
            tCoroutine.mMethodName = pMethodName;
            return tCoroutine;
        }

        public void StopCoroutine(string pMethodName)
        {
            foreach (Coroutine tCoroutine in mCoroutines.ToArray())
            {
                if (tCoroutine.mMethodName == pMethodName) tCoroutine.Stop();
            }
        }

        public void StopCoroutine(IEnumerator pRoutine)
        {
            foreach (Coroutine tCoroutine in mCoroutines.ToArray())
            {
                if (tCoroutine.mRoutine == pRoutine) tCoroutine.Stop();
            }
        }

        public void StopCoroutine(Coroutine pCoroutine)
        {
            if (pCoroutine != null) pCoroutine.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine tCoroutine in mCoroutines.ToArray())
            {
                tCoroutine.Stop();
            }
        }

        public void Invoke(string pMethodName, float pTime)
        {
            Engine.Invoke(this, pMethodName, pTime, -1f);
        }

        public void InvokeRepeating(string pMethodName, float pTime, float pRepeatRate)
        {
            Engine.Invoke(this, pMethodName, pTime, pRepeatRate);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvoke(this, null);
        }

        public void CancelInvoke(string pMethodName)
        {
            Engine.CancelInvoke(this, pMethodName);
        }

        public bool IsInvoking(string pMethodName)
        {
            return Engine.IsInvoking(this, pMethodName);
        }

        public static void print(object pMessage)
        {
            Debug.Log(pMessage);
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>
    /// A running coroutine. It resumes in the frame loop once what it yielded is done: null the
    /// next frame, WaitForSeconds after the time, WaitForEndOfFrame at the end of the frame, a
    /// Coroutine, IEnumerator, WWW or AsyncOperation when it finishes.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour mOwner;
        internal readonly IEnumerator mRoutine;
        internal string mMethodName;
        internal bool mDone;
        internal object mWaitFor;
        internal float mWaitUntil;
        internal int mWaitStamp;
        internal Coroutine mParent;

        internal Coroutine(MonoBehaviour pOwner, IEnumerator pRoutine, Coroutine pParent)
        {
            mOwner = pOwner;
            mRoutine = pRoutine;
            mParent = pParent;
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

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool mIsDone;

        public AsyncOperation()
        {
        }

        internal AsyncOperation(bool pIsDone)
        {
            mIsDone = pIsDone;
        }

        public virtual bool isDone
        {
            get { return mIsDone; }
        }

        public virtual float progress
        {
            get { return mIsDone ? 1f : 0f; }
        }

        public int priority { get; set; }
        public bool allowSceneActivation { get; set; }
    }
}
