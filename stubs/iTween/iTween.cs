// Stand-in for iTween (iTween is not available here): Hash and MoveTo, which slides an object to a
// position, or along a path of points (straight from point to point), over a time with iTween's
// ease curves, then removes the tween; Pause and Resume hold and release an object's tweens.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad,
        easeOutQuad,
        easeInOutQuad,
        easeInCubic,
        easeOutCubic,
        easeInOutCubic,
        easeInQuart,
        easeOutQuart,
        easeInOutQuart,
        easeInQuint,
        easeOutQuint,
        easeInOutQuint,
        easeInSine,
        easeOutSine,
        easeInOutSine,
        easeInExpo,
        easeOutExpo,
        easeInOutExpo,
        easeInCirc,
        easeOutCirc,
        easeInOutCirc,
        linear,
        spring,
        easeInBounce,
        easeOutBounce,
        easeInOutBounce,
        easeInBack,
        easeOutBack,
        easeInOutBack,
        easeInElastic,
        easeOutElastic,
        easeInOutElastic,
        punch,
    }

    /// <summary>iTween's defaults.</summary>
    public static class Defaults
    {
        public static float time = 1f;
        public static float delay = 0f;
        public static EaseType easeType = EaseType.easeOutExpo;
        public static bool isLocal = false;
    }

    public string id = string.Empty;
    public string type = string.Empty;
    public string method = string.Empty;
    public EaseType easeType = EaseType.easeOutExpo;
    public float time = 1f;
    public float delay = 0f;
    public bool isLocal = false;
    public bool isRunning = false;
    public bool isPaused = false;

    private Hashtable mArgs;
    private Vector3 mFrom;
    private Vector3 mTo;
    private Vector3[] mPath;
    private float mElapsed;
    private bool mStarted;

    #region Static API
    /// <summary>A Hashtable of the name / value pairs.</summary>
    public static Hashtable Hash(params object[] pArgs)
    {
        Hashtable tTable = new Hashtable(pArgs.Length / 2);
        if (pArgs.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < pArgs.Length - 1; i += 2) tTable.Add(pArgs[i], pArgs[i + 1]);
        return tTable;
    }

    /// <summary>
    /// Moves the object to "position" (or "x", "y", "z"), or along "path" (Vector3[] or
    /// Transform[], from where the object is unless "movetopath" is false), in local space if
    /// "islocal", over "time" seconds (1) after "delay" seconds (0), with "easetype" (easeOutExpo);
    /// then sends "oncomplete" to "oncompletetarget" (the object) with "oncompleteparams". A new
    /// move stops an older one.
    /// </summary>
    public static void MoveTo(GameObject pTarget, Hashtable pArgs)
    {
        if (pTarget == null || pArgs == null) return;
        Hashtable tArgs = CleanArgs(pArgs);
        foreach (iTween tOld in pTarget.GetComponents<iTween>())
        {
            if (tOld.type == "move") Destroy(tOld);
        }
        iTween tTween = pTarget.AddComponent<iTween>();
        tTween.Init("move", "to", tArgs);
    }

    public static void Stop(GameObject pTarget)
    {
        if (pTarget == null) return;
        foreach (iTween tTween in pTarget.GetComponents<iTween>()) Destroy(tTween);
    }

    public static void Pause(GameObject pTarget)
    {
        if (pTarget == null) return;
        foreach (iTween tTween in pTarget.GetComponents<iTween>()) tTween.isPaused = true;
    }

    public static void Resume(GameObject pTarget)
    {
        if (pTarget == null) return;
        foreach (iTween tTween in pTarget.GetComponents<iTween>()) tTween.isPaused = false;
    }

    /// <summary>The keys in lower case, as iTween reads them.</summary>
    private static Hashtable CleanArgs(Hashtable pArgs)
    {
        Hashtable tClean = new Hashtable(pArgs.Count);
        foreach (DictionaryEntry tEntry in pArgs)
        {
            tClean[tEntry.Key.ToString().ToLowerInvariant()] = tEntry.Value;
        }
        return tClean;
    }
    #endregion

    #region Tween
    private void Init(string pType, string pMethod, Hashtable pArgs)
    {
        type = pType;
        method = pMethod;
        mArgs = pArgs;
        id = Guid.NewGuid().ToString();
        time = pArgs.Contains("time") ? Convert.ToSingle(pArgs["time"]) : (pArgs.Contains("speed") ? -1f : Defaults.time);
        delay = pArgs.Contains("delay") ? Convert.ToSingle(pArgs["delay"]) : Defaults.delay;
        isLocal = pArgs.Contains("islocal") ? (bool)pArgs["islocal"] : Defaults.isLocal;
        easeType = Defaults.easeType;
        if (pArgs.Contains("easetype"))
        {
            object tEase = pArgs["easetype"];
            if (tEase is EaseType) easeType = (EaseType)tEase;
            else if (tEase is string) easeType = (EaseType)Enum.Parse(typeof(EaseType), (string)tEase, true);
        }
    }

    private Vector3 CurrentPosition
    {
        get { return isLocal ? transform.localPosition : transform.position; }
        set
        {
            if (isLocal) transform.localPosition = value;
            else transform.position = value;
        }
    }

    /// <summary>The start is where the object is when the tween begins (after the delay).</summary>
    private void Begin()
    {
        mStarted = true;
        isRunning = true;
        mFrom = CurrentPosition;
        mTo = mFrom;
        if (mArgs.Contains("position"))
        {
            object tPosition = mArgs["position"];
            if (tPosition is Transform) mTo = isLocal ? ((Transform)tPosition).localPosition : ((Transform)tPosition).position;
            else mTo = (Vector3)tPosition;
        }
        if (mArgs.Contains("x")) mTo.x = Convert.ToSingle(mArgs["x"]);
        if (mArgs.Contains("y")) mTo.y = Convert.ToSingle(mArgs["y"]);
        if (mArgs.Contains("z")) mTo.z = Convert.ToSingle(mArgs["z"]);
        if (mArgs.Contains("path")) BeginPath(mArgs["path"]);
        if (time < 0f)
        {
            float tSpeed = Convert.ToSingle(mArgs["speed"]);
            time = tSpeed > 0f ? PathLength / tSpeed : 0f;
        }
        Callback("onstart");
    }

    private void BeginPath(object pPath)
    {
        List<Vector3> tPoints = new List<Vector3>();
        if (!mArgs.Contains("movetopath") || (bool)mArgs["movetopath"]) tPoints.Add(mFrom);
        if (pPath is Vector3[]) tPoints.AddRange((Vector3[])pPath);
        else if (pPath is Transform[])
        {
            foreach (Transform tNode in (Transform[])pPath) tPoints.Add(isLocal ? tNode.localPosition : tNode.position);
        }
        if (tPoints.Count == 0) return;
        mPath = tPoints.ToArray();
        mTo = mPath[mPath.Length - 1];
    }

    private float PathLength
    {
        get
        {
            if (mPath == null) return Vector3.Distance(mFrom, mTo);
            float tLength = 0f;
            for (int i = 1; i < mPath.Length; ++i) tLength += Vector3.Distance(mPath[i - 1], mPath[i]);
            return tLength;
        }
    }

    /// <summary>The point at pValue (0 to 1) of the way, by length along the path.</summary>
    private Vector3 PointOnPath(float pValue)
    {
        float tLeft = PathLength * pValue;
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
        if (mArgs == null || isPaused) return;
        mElapsed += Time.deltaTime;
        if (!mStarted)
        {
            if (mElapsed < delay) return;
            mElapsed -= delay;
            Begin();
        }
        float tPercent = time > 0f ? Mathf.Clamp01(mElapsed / time) : 1f;
        float tValue = Ease(easeType, 0f, 1f, tPercent);
        if (mPath != null) CurrentPosition = PointOnPath(tValue);
        else CurrentPosition = new Vector3(
            mFrom.x + (mTo.x - mFrom.x) * tValue,
            mFrom.y + (mTo.y - mFrom.y) * tValue,
            mFrom.z + (mTo.z - mFrom.z) * tValue);
        Callback("onupdate");
        if (tPercent < 1f) return;
        CurrentPosition = mTo;
        Hashtable tArgs = mArgs;
        mArgs = null;
        isRunning = false;
        InvokeCallback(tArgs, "oncomplete");
        Destroy(this);
    }

    private void Callback(string pName)
    {
        InvokeCallback(mArgs, pName);
    }

    private void InvokeCallback(Hashtable pArgs, string pName)
    {
        if (pArgs == null || !pArgs.Contains(pName)) return;
        GameObject tTarget = pArgs.Contains(pName + "target") ? pArgs[pName + "target"] as GameObject : gameObject;
        if (tTarget == null) tTarget = gameObject;
        object tParams = pArgs.Contains(pName + "params") ? pArgs[pName + "params"] : null;
        object tCallback = pArgs[pName];
        if (tCallback is string) tTarget.SendMessage((string)tCallback, tParams, SendMessageOptions.DontRequireReceiver);
        else if (tCallback is Action<object>) ((Action<object>)tCallback)(tParams);
    }
    #endregion

    #region Ease curves (iTween's, after Robert Penner)
    /// <summary>The eased value between pStart and pEnd at pValue (0 to 1).</summary>
    public static float Ease(EaseType pEase, float pStart, float pEnd, float pValue)
    {
        switch (pEase)
        {
            case EaseType.easeInQuad: return EaseInQuad(pStart, pEnd, pValue);
            case EaseType.easeOutQuad: return EaseOutQuad(pStart, pEnd, pValue);
            case EaseType.easeInOutQuad: return EaseInOutQuad(pStart, pEnd, pValue);
            case EaseType.easeInCubic: return EaseInPower(pStart, pEnd, pValue, 3);
            case EaseType.easeOutCubic: return EaseOutPower(pStart, pEnd, pValue, 3);
            case EaseType.easeInOutCubic: return EaseInOutPower(pStart, pEnd, pValue, 3);
            case EaseType.easeInQuart: return EaseInPower(pStart, pEnd, pValue, 4);
            case EaseType.easeOutQuart: return EaseOutPower(pStart, pEnd, pValue, 4);
            case EaseType.easeInOutQuart: return EaseInOutPower(pStart, pEnd, pValue, 4);
            case EaseType.easeInQuint: return EaseInPower(pStart, pEnd, pValue, 5);
            case EaseType.easeOutQuint: return EaseOutPower(pStart, pEnd, pValue, 5);
            case EaseType.easeInOutQuint: return EaseInOutPower(pStart, pEnd, pValue, 5);
            case EaseType.easeInSine: return -(pEnd - pStart) * Mathf.Cos(pValue * (Mathf.PI / 2f)) + (pEnd - pStart) + pStart;
            case EaseType.easeOutSine: return (pEnd - pStart) * Mathf.Sin(pValue * (Mathf.PI / 2f)) + pStart;
            case EaseType.easeInOutSine: return -(pEnd - pStart) / 2f * (Mathf.Cos(Mathf.PI * pValue) - 1f) + pStart;
            case EaseType.easeInExpo: return (pEnd - pStart) * Mathf.Pow(2f, 10f * (pValue - 1f)) + pStart;
            case EaseType.easeOutExpo: return (pEnd - pStart) * (-Mathf.Pow(2f, -10f * pValue) + 1f) + pStart;
            case EaseType.easeInOutExpo: return EaseInOutExpo(pStart, pEnd, pValue);
            case EaseType.easeInCirc: return -(pEnd - pStart) * (Mathf.Sqrt(1f - pValue * pValue) - 1f) + pStart;
            case EaseType.easeOutCirc: return EaseOutCirc(pStart, pEnd, pValue);
            case EaseType.easeInOutCirc: return EaseInOutCirc(pStart, pEnd, pValue);
            case EaseType.linear: return Mathf.Lerp(pStart, pEnd, pValue);
            case EaseType.spring: return Spring(pStart, pEnd, pValue);
            case EaseType.easeInBounce: return EaseInBounce(pStart, pEnd, pValue);
            case EaseType.easeOutBounce: return EaseOutBounce(pStart, pEnd, pValue);
            case EaseType.easeInOutBounce: return EaseInOutBounce(pStart, pEnd, pValue);
            case EaseType.easeInBack: return EaseInBack(pStart, pEnd, pValue);
            case EaseType.easeOutBack: return EaseOutBack(pStart, pEnd, pValue);
            case EaseType.easeInOutBack: return EaseInOutBack(pStart, pEnd, pValue);
            case EaseType.easeInElastic: return EaseInElastic(pStart, pEnd, pValue);
            case EaseType.easeOutElastic: return EaseOutElastic(pStart, pEnd, pValue);
            case EaseType.easeInOutElastic: return EaseInOutElastic(pStart, pEnd, pValue);
            case EaseType.punch: return pValue >= 1f ? pStart : Punch(pEnd - pStart, pValue) + pStart;
            default: return Mathf.Lerp(pStart, pEnd, pValue);
        }
    }

    private static float EaseInQuad(float pStart, float pEnd, float pValue)
    {
        return (pEnd - pStart) * pValue * pValue + pStart;
    }

    private static float EaseOutQuad(float pStart, float pEnd, float pValue)
    {
        return -(pEnd - pStart) * pValue * (pValue - 2f) + pStart;
    }

    private static float EaseInOutQuad(float pStart, float pEnd, float pValue)
    {
        float tChange = pEnd - pStart;
        pValue /= 0.5f;
        if (pValue < 1f) return tChange / 2f * pValue * pValue + pStart;
        pValue--;
        return -tChange / 2f * (pValue * (pValue - 2f) - 1f) + pStart;
    }

    private static float EaseInPower(float pStart, float pEnd, float pValue, int pPower)
    {
        return (pEnd - pStart) * Mathf.Pow(pValue, pPower) + pStart;
    }

    private static float EaseOutPower(float pStart, float pEnd, float pValue, int pPower)
    {
        float tSign = pPower % 2 == 0 ? -1f : 1f;
        return tSign * (pEnd - pStart) * (Mathf.Pow(pValue - 1f, pPower) + tSign) + pStart;
    }

    private static float EaseInOutPower(float pStart, float pEnd, float pValue, int pPower)
    {
        float tChange = pEnd - pStart;
        pValue /= 0.5f;
        if (pValue < 1f) return tChange / 2f * Mathf.Pow(pValue, pPower) + pStart;
        pValue -= 2f;
        float tSign = pPower % 2 == 0 ? -1f : 1f;
        return tSign * tChange / 2f * (Mathf.Pow(pValue, pPower) + tSign * 2f) + pStart;
    }

    private static float EaseInOutExpo(float pStart, float pEnd, float pValue)
    {
        float tChange = pEnd - pStart;
        pValue /= 0.5f;
        if (pValue < 1f) return tChange / 2f * Mathf.Pow(2f, 10f * (pValue - 1f)) + pStart;
        pValue--;
        return tChange / 2f * (-Mathf.Pow(2f, -10f * pValue) + 2f) + pStart;
    }

    private static float EaseOutCirc(float pStart, float pEnd, float pValue)
    {
        pValue--;
        return (pEnd - pStart) * Mathf.Sqrt(1f - pValue * pValue) + pStart;
    }

    private static float EaseInOutCirc(float pStart, float pEnd, float pValue)
    {
        float tChange = pEnd - pStart;
        pValue /= 0.5f;
        if (pValue < 1f) return -tChange / 2f * (Mathf.Sqrt(1f - pValue * pValue) - 1f) + pStart;
        pValue -= 2f;
        return tChange / 2f * (Mathf.Sqrt(1f - pValue * pValue) + 1f) + pStart;
    }

    private static float Spring(float pStart, float pEnd, float pValue)
    {
        pValue = Mathf.Clamp01(pValue);
        pValue = (Mathf.Sin(pValue * Mathf.PI * (0.2f + 2.5f * pValue * pValue * pValue)) * Mathf.Pow(1f - pValue, 2.2f) + pValue) * (1f + (1.2f * (1f - pValue)));
        return pStart + (pEnd - pStart) * pValue;
    }

    private static float EaseOutBounce(float pStart, float pEnd, float pValue)
    {
        float tChange = pEnd - pStart;
        if (pValue < (1f / 2.75f)) return tChange * (7.5625f * pValue * pValue) + pStart;
        if (pValue < (2f / 2.75f))
        {
            pValue -= (1.5f / 2.75f);
            return tChange * (7.5625f * pValue * pValue + 0.75f) + pStart;
        }
        if (pValue < (2.5f / 2.75f))
        {
            pValue -= (2.25f / 2.75f);
            return tChange * (7.5625f * pValue * pValue + 0.9375f) + pStart;
        }
        pValue -= (2.625f / 2.75f);
        return tChange * (7.5625f * pValue * pValue + 0.984375f) + pStart;
    }

    private static float EaseInBounce(float pStart, float pEnd, float pValue)
    {
        float tChange = pEnd - pStart;
        return tChange - EaseOutBounce(0f, tChange, 1f - pValue) + pStart;
    }

    private static float EaseInOutBounce(float pStart, float pEnd, float pValue)
    {
        float tChange = pEnd - pStart;
        if (pValue < 0.5f) return EaseInBounce(0f, tChange, pValue * 2f) * 0.5f + pStart;
        return EaseOutBounce(0f, tChange, pValue * 2f - 1f) * 0.5f + tChange * 0.5f + pStart;
    }

    private static float EaseInBack(float pStart, float pEnd, float pValue)
    {
        const float tOvershoot = 1.70158f;
        return (pEnd - pStart) * pValue * pValue * ((tOvershoot + 1f) * pValue - tOvershoot) + pStart;
    }

    private static float EaseOutBack(float pStart, float pEnd, float pValue)
    {
        const float tOvershoot = 1.70158f;
        pValue = pValue - 1f;
        return (pEnd - pStart) * (pValue * pValue * ((tOvershoot + 1f) * pValue + tOvershoot) + 1f) + pStart;
    }

    private static float EaseInOutBack(float pStart, float pEnd, float pValue)
    {
        float tOvershoot = 1.70158f * 1.525f;
        float tChange = pEnd - pStart;
        pValue /= 0.5f;
        if (pValue < 1f) return tChange / 2f * (pValue * pValue * ((tOvershoot + 1f) * pValue - tOvershoot)) + pStart;
        pValue -= 2f;
        return tChange / 2f * (pValue * pValue * ((tOvershoot + 1f) * pValue + tOvershoot) + 2f) + pStart;
    }

    private static float EaseInElastic(float pStart, float pEnd, float pValue)
    {
        float tChange = pEnd - pStart;
        if (pValue <= 0f) return pStart;
        if (pValue >= 1f) return pEnd;
        const float tPeriod = 0.3f;
        float tShift = tPeriod / 4f;
        pValue -= 1f;
        return -(tChange * Mathf.Pow(2f, 10f * pValue) * Mathf.Sin((pValue - tShift) * (2f * Mathf.PI) / tPeriod)) + pStart;
    }

    private static float EaseOutElastic(float pStart, float pEnd, float pValue)
    {
        float tChange = pEnd - pStart;
        if (pValue <= 0f) return pStart;
        if (pValue >= 1f) return pEnd;
        const float tPeriod = 0.3f;
        float tShift = tPeriod / 4f;
        return tChange * Mathf.Pow(2f, -10f * pValue) * Mathf.Sin((pValue - tShift) * (2f * Mathf.PI) / tPeriod) + tChange + pStart;
    }

    private static float EaseInOutElastic(float pStart, float pEnd, float pValue)
    {
        float tChange = pEnd - pStart;
        if (pValue <= 0f) return pStart;
        if (pValue >= 1f) return pEnd;
        const float tPeriod = 0.3f * 1.5f;
        float tShift = tPeriod / 4f;
        pValue = pValue * 2f - 1f;
        if (pValue < 0f) return -0.5f * (tChange * Mathf.Pow(2f, 10f * pValue) * Mathf.Sin((pValue - tShift) * (2f * Mathf.PI) / tPeriod)) + pStart;
        return tChange * Mathf.Pow(2f, -10f * pValue) * Mathf.Sin((pValue - tShift) * (2f * Mathf.PI) / tPeriod) * 0.5f + tChange + pStart;
    }

    private static float Punch(float pAmplitude, float pValue)
    {
        if (pValue <= 0f || pValue >= 1f) return 0f;
        const float tPeriod = 0.3f;
        float tShift = tPeriod / (2f * Mathf.PI) * Mathf.Asin(0f);
        return pAmplitude * Mathf.Pow(2f, -10f * pValue) * Mathf.Sin((pValue - tShift) * (2f * Mathf.PI) / tPeriod);
    }
    #endregion
}
