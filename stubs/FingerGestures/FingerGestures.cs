// Stand-in for FingerGestures 3.x's FingerGestures component (FingerGestures is not available
// here): the singleton on the object that holds the gesture recognizers, its fingers and its enums.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    /// <summary>The directions of a swipe, as flags.</summary>
    [Flags]
    public enum SwipeDirection
    {
        None = 0,
        Right = 1 << 0,
        Left = 1 << 1,
        Up = 1 << 2,
        Down = 1 << 3,
        UpperLeftDiagonal = 1 << 4,
        UpperRightDiagonal = 1 << 5,
        LowerRightDiagonal = 1 << 6,
        LowerLeftDiagonal = 1 << 7,

        Vertical = Up | Down,
        Horizontal = Right | Left,
        Cross = Vertical | Horizontal,
        UpperDiagonals = UpperLeftDiagonal | UpperRightDiagonal,
        LowerDiagonals = LowerLeftDiagonal | LowerRightDiagonal,
        Diagonals = UpperDiagonals | LowerDiagonals,
        All = Cross | Diagonals,
    }

    public enum FingerPhase
    {
        None = 0,
        Begin,
        Moving,
        Stationary,
    }

    /// <summary>One finger on the screen.</summary>
    public class Finger
    {
        private readonly int mIndex;

        public Finger(int pIndex)
        {
            mIndex = pIndex;
        }

        public int Index { get { return mIndex; } }
        public bool IsDown { get; internal set; }
        public FingerPhase Phase { get; internal set; }
        public FingerPhase PreviousPhase { get; internal set; }
        public Vector2 StartPosition { get; internal set; }
        public Vector2 Position { get; internal set; }
        public Vector2 PreviousPosition { get; internal set; }
        public Vector2 DeltaPosition { get { return Position - PreviousPosition; } }
        public float StarTime { get; internal set; }
        public float DistanceFromStart { get { return Vector2.Distance(Position, StartPosition); } }

        public override string ToString()
        {
            return "Finger" + mIndex;
        }
    }

    /// <summary>A read-only list of fingers.</summary>
    public interface IFingerList : IEnumerable<Finger>
    {
        Finger this[int pIndex] { get; }
        int Count { get; }
        Vector2 GetAverageStartPosition();
        Vector2 GetAveragePosition();
        Vector2 GetAveragePreviousPosition();
        float GetAverageDistanceFromStart();
    }

    public class FingerList : IFingerList
    {
        private readonly List<Finger> mList;

        public FingerList()
        {
            mList = new List<Finger>();
        }

        public FingerList(List<Finger> pList)
        {
            mList = pList;
        }

        public Finger this[int pIndex] { get { return mList[pIndex]; } }
        public int Count { get { return mList.Count; } }

        public IEnumerator<Finger> GetEnumerator() { return mList.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public void Add(Finger pFinger) { mList.Add(pFinger); }
        public bool Remove(Finger pFinger) { return mList.Remove(pFinger); }
        public bool Contains(Finger pFinger) { return mList.Contains(pFinger); }
        public void Clear() { mList.Clear(); }

        private delegate Vector2 FingerPropertyGetter(Finger pFinger);

        private Vector2 Average(FingerPropertyGetter pGetter)
        {
            Vector2 tSum = Vector2.zero;
            if (mList.Count == 0) return tSum;
            foreach (Finger tFinger in mList) tSum += pGetter(tFinger);
            return tSum / mList.Count;
        }

        public Vector2 GetAverageStartPosition() { return Average(delegate(Finger pFinger) { return pFinger.StartPosition; }); }
        public Vector2 GetAveragePosition() { return Average(delegate(Finger pFinger) { return pFinger.Position; }); }
        public Vector2 GetAveragePreviousPosition() { return Average(delegate(Finger pFinger) { return pFinger.PreviousPosition; }); }

        public float GetAverageDistanceFromStart()
        {
            if (mList.Count == 0) return 0f;
            float tSum = 0f;
            foreach (Finger tFinger in mList) tSum += tFinger.DistanceFromStart;
            return tSum / mList.Count;
        }
    }

    private static FingerGestures sInstance;

    /// <summary>The FingerGestures component of the scene.</summary>
    public static FingerGestures Instance
    {
        get { return sInstance; }
    }

    /// <summary>Pixels per centimetre of the screen (the distances of the recognizers are in cm).</summary>
    public static float ScreenDpi
    {
        get { return Screen.dpi; }
    }

    public bool makePersistent = true;
    public bool detectUnityRemote = true;

    void Awake()
    {
        if (sInstance == null)
        {
            sInstance = this;
            if (makePersistent && transform.parent == null) DontDestroyOnLoad(gameObject);
        }
        else if (sInstance != this)
        {
            Debug.LogWarning("There is already an instance of FingerGestures created (" + sInstance.name + "). Destroying new one.");
            Destroy(this.gameObject);
        }
    }

    // later: read the touches of Input once a frame and update the fingers for the recognizers

    /// <summary>The swipe direction nearest to a move, within pTolerance (0 to 1) of an axis.</summary>
    public static SwipeDirection GetSwipeDirection(Vector2 pDirection, float pTolerance)
    {
        float tMinSameDirDot = Mathf.Clamp01(1f - pTolerance);
        Vector2 tDir = pDirection.normalized;
        if (Vector2.Dot(tDir, Vector2.right) >= tMinSameDirDot) return SwipeDirection.Right;
        if (Vector2.Dot(tDir, -Vector2.right) >= tMinSameDirDot) return SwipeDirection.Left;
        if (Vector2.Dot(tDir, Vector2.up) >= tMinSameDirDot) return SwipeDirection.Up;
        if (Vector2.Dot(tDir, -Vector2.up) >= tMinSameDirDot) return SwipeDirection.Down;
        return SwipeDirection.None;
    }

    public static SwipeDirection GetSwipeDirection(Vector2 pDirection)
    {
        return GetSwipeDirection(pDirection, 0.2f);
    }
}
