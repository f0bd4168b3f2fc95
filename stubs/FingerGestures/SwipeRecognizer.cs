// Stand-in for FingerGestures 3.x's SwipeRecognizer and SwipeGesture (FingerGestures is not
// available here): a finger that moves at least 50 pixels and lifts within a quarter second.
using System;
using UnityEngine;

public class SwipeGesture : Gesture
{
    /// <summary>The speed of the move (pixels per second).</summary>
    public float Velocity { get; set; }
    /// <summary>The axis the finger moved most along.</summary>
    public FingerGestures.SwipeDirection Direction { get; set; }
}

public class SwipeRecognizer : GestureRecognizerTS<SwipeGesture>
{
    /// <summary>The shortest move (pixels).</summary>
    private const float MinDistance = 50f;
    /// <summary>The longest (seconds) from the finger going down to its lifting.</summary>
    private const float MaxDuration = 0.25f;

    void Update()
    {
        Touch tEnd;
        if (!StrokeEnded(out tEnd)) return;
        Vector2 tMove = tEnd.position - StrokeStart;
        float tDuration = StrokeDuration;
        if (tMove.magnitude < MinDistance || tDuration > MaxDuration + 1e-4f) return;
        SwipeGesture tGesture = new SwipeGesture();
        tGesture.StartPosition = StrokeStart;
        tGesture.Position = tEnd.position;
        tGesture.Velocity = tMove.magnitude / tDuration;
        if (Math.Abs(tMove.x) >= Math.Abs(tMove.y))
        {
            tGesture.Direction = tMove.x >= 0f ? FingerGestures.SwipeDirection.Right : FingerGestures.SwipeDirection.Left;
        }
        else
        {
            tGesture.Direction = tMove.y >= 0f ? FingerGestures.SwipeDirection.Up : FingerGestures.SwipeDirection.Down;
        }
        RaiseEvent(tGesture);
    }
}
