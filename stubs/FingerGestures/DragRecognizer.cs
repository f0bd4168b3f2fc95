// Stand-in for FingerGestures 3.x's DragRecognizer and DragGesture (FingerGestures is not
// available here): fingers that move across the screen, reported when they start, move and lift.
using System;
using UnityEngine;

public class DragGesture : ContinuousGesture
{
    /// <summary>The move since the last update (pixels).</summary>
    public Vector2 DeltaMove { get; set; }
    /// <summary>The move since the start (pixels).</summary>
    public Vector2 TotalMove { get; set; }
    public Vector2 LastPos { get; set; }
    public Vector2 LastDelta { get; set; }
}

public class DragRecognizer : GestureRecognizerTS<DragGesture>
{
    /// <summary>How far (cm) the fingers move before it is a drag.</summary>
    public float MoveTolerance = 0.25f;
    public bool ApplySameDirectionConstraint = false;

    public override string GetDefaultEventMessageName()
    {
        return "OnDrag";
    }

    // later: recognize drags from the fingers
}
