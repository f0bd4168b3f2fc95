// Stand-in for FingerGestures 3.x's DragRecognizer and DragGesture (FingerGestures is not
// available here): RequiredFingerCount fingers moving together. It starts once their average
// position is 10 pixels from where they went down, is updated on each move and ends when a finger
// lifts; the DeltaMoves of one drag add up to its whole move.
using System;
using UnityEngine;

public class DragGesture : ContinuousGesture
{
    /// <summary>The move since the previous event of the drag (at its start, since the fingers went down; pixels).</summary>
    public Vector2 DeltaMove { get; set; }
}

public class DragRecognizer : GestureRecognizerTS<DragGesture>
{
    private int[] mFingerIds;
    private DragGesture mGesture;
    private bool mIsStarted;

    void Update()
    {
        Touch[] tFingers = GetFingers();
        if (tFingers != null && AnyBegan(tFingers))
        {
            End(null);
            mFingerIds = FingerIds(tFingers);
            mGesture = new DragGesture();
            mGesture.StartPosition = AveragePosition(tFingers);
            mGesture.Position = mGesture.StartPosition;
            return;
        }
        if (mFingerIds == null) return;
        if (tFingers == null || !SameFingers(tFingers, mFingerIds))
        {
            End(null);
            return;
        }

        Vector2 tPosition = AveragePosition(tFingers);
        if (AnyLifted(tFingers))
        {
            End(tPosition);
            return;
        }
        if (tPosition == mGesture.Position) return;
        bool tStarted = mIsStarted;
        if (!tStarted && Vector2.Distance(tPosition, mGesture.StartPosition) < MoveThreshold) return;
        mGesture.Phase = tStarted ? ContinuousGesturePhase.Updated : ContinuousGesturePhase.Started;
        mGesture.DeltaMove = tStarted ? tPosition - mGesture.Position : tPosition - mGesture.StartPosition;
        mGesture.Position = tPosition;
        mIsStarted = true;
        RaiseEvent(mGesture);
    }

    /// <summary>Ends the drag (at pPosition, if the fingers are still known) if it had started.</summary>
    private void End(Vector2? pPosition)
    {
        DragGesture tGesture = mGesture;
        mFingerIds = null;
        mGesture = null;
        bool tStarted = mIsStarted;
        mIsStarted = false;
        if (tGesture == null || !tStarted) return;
        Vector2 tPosition = pPosition.HasValue ? pPosition.Value : tGesture.Position;
        tGesture.Phase = ContinuousGesturePhase.Ended;
        tGesture.DeltaMove = tPosition - tGesture.Position;
        tGesture.Position = tPosition;
        RaiseEvent(tGesture);
    }
}
