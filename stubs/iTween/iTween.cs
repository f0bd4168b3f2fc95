// Stand-in for iTween (iTween is not available here): Hash and MoveTo, which slides an object to a
// position, or along a path of points (straight from point to point), over a time with the ease
// curves the game names, then removes the tween; Stop, Pause and Resume act on an object's tweens.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInBack,
        easeOutElastic,
    }

    private Hashtable mArgs;
    private EaseType mEaseType;
    private float mTime;
    private bool mIsLocal;
    private bool mIsPaused;
    private bool mIsStarted;
    private float mElapsed;
    private Vector3 mFrom;
    private Vector3 mTo;
    private Vector3[] mPath;

    #region Static API
    /// <summary>A Hashtable of the name / value pairs.</summary>
    public static Hashtable Hash(params object[] pArgs)
    {
        Hashtable tTable = new Hashtable(pArgs.Length / 2);
        for (int i = 0; i < pArgs.Length - 1; i += 2) tTable.Add(pArgs[i], pArgs[i + 1]);
        return tTable;
    }

    /// <summary>
    /// Moves the object to "position", or along "path" (from where the object is unless
    /// "movetopath" is false), in local space if "islocal", over "time" seconds (1) with "easetype"
    /// (linear). A new move stops an older one.
    /// </summary>
    public static void MoveTo(GameObject pTarget, Hashtable pArgs)
    {
        if (pTarget == null || pArgs == null) return;
        Stop(pTarget);
        iTween tTween = pTarget.AddComponent<iTween>();
        tTween.mArgs = pArgs;
        tTween.mTime = pArgs.Contains("time") ? Convert.ToSingle(pArgs["time"]) : 1f;
        tTween.mIsLocal = pArgs.Contains("islocal") && (bool)pArgs["islocal"];
        tTween.mEaseType = pArgs.Contains("easetype") ? (EaseType)pArgs["easetype"] : EaseType.linear;
    }

    public static void Stop(GameObject pTarget)
    {
        if (pTarget == null) return;
        foreach (iTween tTween in pTarget.GetComponents<iTween>()) Destroy(tTween);
    }

    public static void Pause(GameObject pTarget)
    {
        if (pTarget == null) return;
        foreach (iTween tTween in pTarget.GetComponents<iTween>()) tTween.mIsPaused = true;
    }

    public static void Resume(GameObject pTarget)
    {
        if (pTarget == null) return;
        foreach (iTween tTween in pTarget.GetComponents<iTween>()) tTween.mIsPaused = false;
    }
    #endregion

    #region Tween
    private Vector3 CurrentPosition
    {
        get { return mIsLocal ? transform.localPosition : transform.position; }
        set
        {
            if (mIsLocal) transform.localPosition = value;
            else transform.position = value;
        }
    }

    /// <summary>The start is where the object is when the tween begins.</summary>
    private void Begin()
    {
        mIsStarted = true;
        mFrom = CurrentPosition;
        mTo = mArgs.Contains("position") ? (Vector3)mArgs["position"] : mFrom;
        Vector3[] tPath = mArgs["path"] as Vector3[];
        if (tPath == null || tPath.Length == 0) return;
        List<Vector3> tPoints = new List<Vector3>();
        if (!mArgs.Contains("movetopath") || (bool)mArgs["movetopath"]) tPoints.Add(mFrom);
        tPoints.AddRange(tPath);
        mPath = tPoints.ToArray();
        mTo = mPath[mPath.Length - 1];
    }

    /// <summary>The point at pValue (0 to 1) of the way, by length along the path.</summary>
    private Vector3 PointOnPath(float pValue)
    {
        float tLength = 0f;
        for (int i = 1; i < mPath.Length; ++i) tLength += Vector3.Distance(mPath[i - 1], mPath[i]);
        float tLeft = tLength * pValue;
        for (int i = 1; i < mPath.Length; ++i)
        {
            float tSegment = Vector3.Distance(mPath[i - 1], mPath[i]);
            if (tLeft <= tSegment && tSegment > 0f) return Vector3.LerpUnclamped(mPath[i - 1], mPath[i], tLeft / tSegment);
            tLeft -= tSegment;
        }
        return pValue <= 0f ? mPath[0] : mPath[mPath.Length - 1];
    }

    void Update()
    {
        if (mArgs == null || mIsPaused) return;
        if (!mIsStarted) Begin();
        mElapsed += Time.deltaTime;
        float tPercent = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
        float tValue = Ease(mEaseType, tPercent);
        CurrentPosition = mPath != null ? PointOnPath(tValue) : Vector3.LerpUnclamped(mFrom, mTo, tValue);
        if (tPercent < 1f) return;
        CurrentPosition = mTo;
        mArgs = null;
        Destroy(this);
    }
    #endregion

    #region Ease curves
    /// <summary>The eased fraction of the way at pValue (0 to 1) of the time.</summary>
    private static float Ease(EaseType pEase, float pValue)
    {
        switch (pEase)
        {
            case EaseType.easeInBack:
                // backs off a little before it goes
                const float tOvershoot = 1.70158f;
                return pValue * pValue * ((tOvershoot + 1f) * pValue - tOvershoot);
            case EaseType.easeOutElastic:
                // overshoots and springs back to rest
                if (pValue <= 0f || pValue >= 1f) return pValue;
                const float tPeriod = 0.3f;
                return Mathf.Pow(2f, -10f * pValue) * Mathf.Sin((pValue - tPeriod / 4f) * (2f * Mathf.PI) / tPeriod) + 1f;
            default:
                return pValue;
        }
    }
    #endregion
}
