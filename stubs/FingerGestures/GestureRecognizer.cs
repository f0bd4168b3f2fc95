// Stand-in for FingerGestures 3.x's gesture recognizer bases and gestures (FingerGestures is not
// available here): the recognizer settings, the OnGesture event and the gesture data they carry.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GestureRecognitionState
{
    Ready,
    Started,
    InProgress,
    Failed,
    Ended,
    Recognized = Ended,
}

public enum ContinuousGesturePhase
{
    None = 0,
    Started,
    Updated,
    Ended,
}

/// <summary>A gesture: where it started and is, with which fingers, seen by which recognizer.</summary>
public abstract class Gesture
{
    public delegate void EventHandler(Gesture pGesture);

    public event EventHandler OnStateChanged;

    private GestureRecognitionState mState = GestureRecognitionState.Ready;
    private GestureRecognitionState mPrevState = GestureRecognitionState.Ready;

    public FingerGestures.IFingerList Fingers { get; set; }
    public GestureRecognizer Recognizer { get; set; }
    public float StartTime { get; set; }
    public Vector2 StartPosition { get; set; }
    public Vector2 Position { get; set; }
    public GameObject StartSelection { get; set; }
    public GameObject Selection { get; set; }
    public RaycastHit Hit { get; set; }

    protected Gesture()
    {
        Fingers = new FingerGestures.FingerList();
    }

    public GestureRecognitionState State
    {
        get { return mState; }
        set
        {
            if (mState == value) return;
            mPrevState = mState;
            mState = value;
            if (OnStateChanged != null) OnStateChanged(this);
        }
    }

    public GestureRecognitionState PreviousState
    {
        get { return mPrevState; }
    }

    public float ElapsedTime
    {
        get { return Time.time - StartTime; }
    }

    public override string ToString()
    {
        return GetType().Name + " " + State + " at " + Position;
    }
}

public abstract class DiscreteGesture : Gesture
{
}

/// <summary>A gesture that lasts: it starts, is updated and ends.</summary>
public abstract class ContinuousGesture : Gesture
{
    public ContinuousGesturePhase Phase
    {
        get
        {
            switch (State)
            {
                case GestureRecognitionState.Started: return ContinuousGesturePhase.Started;
                case GestureRecognitionState.InProgress: return ContinuousGesturePhase.Updated;
                case GestureRecognitionState.Ended:
                case GestureRecognitionState.Failed: return ContinuousGesturePhase.Ended;
                default: return ContinuousGesturePhase.None;
            }
        }
    }
}

/// <summary>The base of the recognizers: their settings, shared by all kinds.</summary>
public abstract class GestureRecognizer : MonoBehaviour
{
    [SerializeField] int requiredFingerCount = 1;

    /// <summary>When one exclusive recognizer has a gesture, the others of the object do not.</summary>
    public bool IsExclusive = false;
    public int MaxSimultaneousGestures = 1;
    public float MaxDuration = 0f;

    /// <summary>Whether the gestures are also sent as messages (EventMessageName) to EventMessageTarget.</summary>
    public bool UseSendMessage = true;
    public string EventMessageName;
    public GameObject EventMessageTarget;
    public bool SendMessageToSelection = true;

    public virtual int RequiredFingerCount
    {
        get { return requiredFingerCount; }
        set { requiredFingerCount = value; }
    }

    public abstract string GetDefaultEventMessageName();

    protected virtual void Awake()
    {
        if (string.IsNullOrEmpty(EventMessageName)) EventMessageName = GetDefaultEventMessageName();
    }

    // later: Update reads FingerGestures' fingers and recognizes the gestures (the subclasses)
}

/// <summary>A recognizer of one kind of gesture, raising OnGesture with it.</summary>
public abstract class GestureRecognizerTS<T> : GestureRecognizer where T : Gesture, new()
{
    public delegate void GestureEventHandler(T gesture);

    public event GestureEventHandler OnGesture;

    private readonly List<T> mGestures = new List<T>();

    public List<T> Gestures
    {
        get { return mGestures; }
    }

    /// <summary>Gives the gesture to the OnGesture handlers and, if UseSendMessage, as a message.</summary>
    protected void RaiseEvent(T pGesture)
    {
        if (OnGesture != null) OnGesture(pGesture);
        if (!UseSendMessage || string.IsNullOrEmpty(EventMessageName)) return;
        if (EventMessageTarget != null) EventMessageTarget.SendMessage(EventMessageName, pGesture, SendMessageOptions.DontRequireReceiver);
        if (SendMessageToSelection && pGesture.Selection != null && pGesture.Selection != EventMessageTarget)
        {
            pGesture.Selection.SendMessage(EventMessageName, pGesture, SendMessageOptions.DontRequireReceiver);
        }
    }
}
