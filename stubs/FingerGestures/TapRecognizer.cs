// Stand-in for FingerGestures 3.x's TapRecognizer and TapGesture (FingerGestures is not available
// here): a finger that goes down and lifts within half a second without moving 10 pixels.
using UnityEngine;

public class TapGesture : Gesture
{
}

public class TapRecognizer : GestureRecognizerTS<TapGesture>
{
    /// <summary>The longest (seconds) a finger may stay down and still tap.</summary>
    private const float MaxDuration = 0.5f;

    void Update()
    {
        Touch tEnd;
        if (!StrokeEnded(out tEnd)) return;
        if (StrokeFarthest >= MoveThreshold || StrokeDuration > MaxDuration + 1e-4f) return;
        TapGesture tGesture = new TapGesture();
        tGesture.StartPosition = StrokeStart;
        tGesture.Position = tEnd.position;
        RaiseEvent(tGesture);
    }
}
