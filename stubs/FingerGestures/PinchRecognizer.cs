// Stand-in for FingerGestures 3.x's PinchRecognizer and PinchGesture (FingerGestures is not
// available here): two fingers moving apart or together. It starts once their gap changed by 10
// pixels, is updated on each change and ends when a finger lifts; the Deltas of one pinch add up
// to the whole change of the gap.
using System;
using UnityEngine;

public class PinchGesture : ContinuousGesture
{
    /// <summary>The change of the gap since the previous event (at the start, since the fingers went down; pixels, positive apart).</summary>
    public float Delta { get; set; }
    /// <summary>The distance between the two fingers (pixels).</summary>
    public float Gap { get; set; }
}

public class PinchRecognizer : GestureRecognizerTS<PinchGesture>
{
    private int[] mFingerIds;
    private PinchGesture mGesture;
    private bool mIsStarted;
    private float mStartGap;

    /// <summary>A pinch always takes two fingers.</summary>
    public override int RequiredFingerCount
    {
        get { return 2; }
    }

    void Update()
    {
        Touch[] tFingers = GetFingers();
        if (tFingers != null && AnyBegan(tFingers))
        {
            End(null);
            mFingerIds = FingerIds(tFingers);
            mGesture = new PinchGesture();
            mGesture.StartPosition = AveragePosition(tFingers);
            mGesture.Position = mGesture.StartPosition;
            mStartGap = Vector2.Distance(tFingers[0].position, tFingers[1].position);
            mGesture.Gap = mStartGap;
            return;
        }
        if (mFingerIds == null) return;
        if (tFingers == null || !SameFingers(tFingers, mFingerIds))
        {
            End(null);
            return;
        }

        float tGap = Vector2.Distance(tFingers[0].position, tFingers[1].position);
        if (AnyLifted(tFingers))
        {
            End(tFingers);
            return;
        }
        if (tGap == mGesture.Gap) return;
        bool tStarted = mIsStarted;
        if (!tStarted && Math.Abs(tGap - mStartGap) < MoveThreshold) return;
        mGesture.Phase = tStarted ? ContinuousGesturePhase.Updated : ContinuousGesturePhase.Started;
        mGesture.Delta = tStarted ? tGap - mGesture.Gap : tGap - mStartGap;
        mGesture.Gap = tGap;
        mGesture.Position = AveragePosition(tFingers);
        mIsStarted = true;
        RaiseEvent(mGesture);
    }

    /// <summary>Ends the pinch (with the fingers' last positions, if known) if it had started.</summary>
    private void End(Touch[] pFingers)
    {
        PinchGesture tGesture = mGesture;
        mFingerIds = null;
        mGesture = null;
        bool tStarted = mIsStarted;
        mIsStarted = false;
        if (tGesture == null || !tStarted) return;
        float tGap = pFingers != null ? Vector2.Distance(pFingers[0].position, pFingers[1].position) : tGesture.Gap;
        tGesture.Phase = ContinuousGesturePhase.Ended;
        tGesture.Delta = tGap - tGesture.Gap;
        tGesture.Gap = tGap;
        if (pFingers != null) tGesture.Position = AveragePosition(pFingers);
        RaiseEvent(tGesture);
    }
}
