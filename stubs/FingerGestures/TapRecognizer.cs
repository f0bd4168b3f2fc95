// Stand-in for FingerGestures 3.x's TapRecognizer and TapGesture (FingerGestures is not available
// here): a finger that goes down and lifts within half a second without moving 10 pixels.
using System;
using UnityEngine;

public class TapGesture : Gesture
{
}

public class TapRecognizer : GestureRecognizerTS<TapGesture>
{
    /// <summary>The longest (seconds) a finger may stay down and still tap.</summary>
    private const float MaxDuration = 0.5f;

    private int mFingerId = -1;
    private Vector2 mStartPosition;
    private float mStartTime;

    protected override string EventMessageName
    {
        get { return "OnTap"; }
    }

    void Update()
    {
        Touch[] tFingers = GetFingers();
        if (tFingers == null)
        {
            mFingerId = -1;
            return;
        }
        Touch tTouch = tFingers[0];
        if (tTouch.phase == TouchPhase.Began)
        {
            mFingerId = tTouch.fingerId;
            mStartPosition = tTouch.position;
            mStartTime = Time.time;
            return;
        }
        if (tTouch.fingerId != mFingerId) return;
        if (Vector2.Distance(tTouch.position, mStartPosition) >= MoveThreshold || tTouch.phase == TouchPhase.Canceled)
        {
            mFingerId = -1;
            return;
        }
        if (tTouch.phase != TouchPhase.Ended) return;
        mFingerId = -1;
        if (Time.time - mStartTime > MaxDuration + 1e-4f) return;
        TapGesture tGesture = new TapGesture();
        tGesture.StartPosition = mStartPosition;
        tGesture.Position = tTouch.position;
        RaiseEvent(tGesture);
    }
}
