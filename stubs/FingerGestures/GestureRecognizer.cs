// Stand-in for FingerGestures 3.x's gesture recognizer bases and gestures (FingerGestures is not
// available here): a recognizer is a component that reads the touches of Input in its Update and
// raises OnGesture with the gestures it recognizes, only while exactly its RequiredFingerCount
// fingers are down (the game makes every recognizer exclusive).
using UnityEngine;

public enum ContinuousGesturePhase
{
    Started,
    Updated,
    Ended,
}

/// <summary>A gesture: where it started and where it is (screen pixels).</summary>
public abstract class Gesture
{
    public Vector2 StartPosition { get; set; }
    public Vector2 Position { get; set; }
}

/// <summary>A gesture that lasts: it starts, is updated and ends.</summary>
public abstract class ContinuousGesture : Gesture
{
    public ContinuousGesturePhase Phase { get; set; }
}

/// <summary>The base of the recognizers: their settings and the fingers of the frame.</summary>
public abstract class GestureRecognizer : MonoBehaviour
{
    /// <summary>Screen pixels the fingers move before a drag or pinch starts, or a tap fails.</summary>
    protected const float MoveThreshold = 10f;

    [SerializeField] int mRequiredFingerCount = 1;

    /// <summary>
    /// Set by the game on every recognizer; the stand-in always recognizes only while exactly
    /// RequiredFingerCount fingers are down.
    /// </summary>
    public bool IsExclusive = false;

    /// <summary>
    /// Whether the gestures are also sent as messages to the recognizer's object; the game turns it
    /// off, and the stand-in sends none.
    /// </summary>
    public bool UseSendMessage = true;

    public virtual int RequiredFingerCount
    {
        get { return mRequiredFingerCount; }
        set { mRequiredFingerCount = value; }
    }

    /// <summary>
    /// The touches of this frame that the recognizer works with, or null when there are not
    /// exactly RequiredFingerCount of them.
    /// </summary>
    protected Touch[] GetFingers()
    {
        Touch[] tTouches = Input.touches;
        return tTouches.Length == RequiredFingerCount ? tTouches : null;
    }

    /// <summary>Whether one of the fingers went down in this frame.</summary>
    protected static bool AnyBegan(Touch[] pFingers)
    {
        foreach (Touch tTouch in pFingers)
        {
            if (tTouch.phase == TouchPhase.Began) return true;
        }
        return false;
    }

    /// <summary>Whether one of the fingers lifted in this frame.</summary>
    protected static bool AnyLifted(Touch[] pFingers)
    {
        foreach (Touch tTouch in pFingers)
        {
            if (tTouch.phase == TouchPhase.Ended || tTouch.phase == TouchPhase.Canceled) return true;
        }
        return false;
    }

    /// <summary>Whether the fingers are those that started the gesture.</summary>
    protected static bool SameFingers(Touch[] pFingers, int[] pIds)
    {
        if (pIds == null || pFingers.Length != pIds.Length) return false;
        for (int i = 0; i < pIds.Length; ++i)
        {
            if (pFingers[i].fingerId != pIds[i]) return false;
        }
        return true;
    }

    protected static int[] FingerIds(Touch[] pFingers)
    {
        int[] tIds = new int[pFingers.Length];
        for (int i = 0; i < pFingers.Length; ++i) tIds[i] = pFingers[i].fingerId;
        return tIds;
    }

    private int mStrokeFingerId = -1;
    private float mStrokeStartTime;

    /// <summary>Where the finger of the last stroke went down.</summary>
    protected Vector2 StrokeStart { get; private set; }

    /// <summary>How far (pixels) the finger of the last stroke strayed from where it went down.</summary>
    protected float StrokeFarthest { get; private set; }

    /// <summary>How long (seconds) the finger of the last stroke stayed down.</summary>
    protected float StrokeDuration { get; private set; }

    /// <summary>
    /// Follows one finger from going down to lifting: true in the frame it lifts (pEnd is its last
    /// touch); a cancelled or replaced finger ends no stroke.
    /// </summary>
    protected bool StrokeEnded(out Touch pEnd)
    {
        pEnd = default(Touch);
        Touch[] tFingers = GetFingers();
        if (tFingers == null)
        {
            mStrokeFingerId = -1;
            return false;
        }
        Touch tTouch = tFingers[0];
        if (tTouch.phase == TouchPhase.Began)
        {
            mStrokeFingerId = tTouch.fingerId;
            mStrokeStartTime = Time.time;
            StrokeStart = tTouch.position;
            StrokeFarthest = 0f;
            return false;
        }
        if (tTouch.fingerId != mStrokeFingerId) return false;
        StrokeFarthest = Mathf.Max(StrokeFarthest, Vector2.Distance(tTouch.position, StrokeStart));
        if (tTouch.phase == TouchPhase.Canceled) mStrokeFingerId = -1;
        if (tTouch.phase != TouchPhase.Ended) return false;
        mStrokeFingerId = -1;
        StrokeDuration = Time.time - mStrokeStartTime;
        pEnd = tTouch;
        return true;
    }

    protected static Vector2 AveragePosition(Touch[] pFingers)
    {
        Vector2 tSum = Vector2.zero;
        foreach (Touch tTouch in pFingers) tSum += tTouch.position;
        return tSum / pFingers.Length;
    }
}

/// <summary>A recognizer of one kind of gesture, raising OnGesture with it.</summary>
public abstract class GestureRecognizerTS<T> : GestureRecognizer where T : Gesture
{
    public delegate void GestureEventHandler(T gesture);

    public event GestureEventHandler OnGesture;

    /// <summary>Gives the gesture to the OnGesture handlers.</summary>
    protected void RaiseEvent(T pGesture)
    {
        if (OnGesture != null) OnGesture(pGesture);
    }
}
