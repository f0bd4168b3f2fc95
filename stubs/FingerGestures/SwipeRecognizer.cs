// Stand-in for FingerGestures 3.x's SwipeRecognizer and SwipeGesture (FingerGestures is not
// available here): a quick straight move in one direction.
using System;
using UnityEngine;

public class SwipeGesture : DiscreteGesture
{
    /// <summary>The whole move (pixels).</summary>
    public Vector2 Move { get; set; }
    /// <summary>The speed of the move (pixels per second).</summary>
    public float Velocity { get; set; }
    public FingerGestures.SwipeDirection Direction { get; set; }
}

public class SwipeRecognizer : GestureRecognizerTS<SwipeGesture>
{
    /// <summary>The shortest (cm) and longest (cm, 0 for any) move.</summary>
    public float MinDistance = 1.0f;
    public float MaxDistance = 0f;
    /// <summary>The slowest move (cm per second).</summary>
    public float MinVelocity = 2.0f;
    /// <summary>The most (degrees) the move may turn away from its direction.</summary>
    public float MaxDeviation = 25f;
    public FingerGestures.SwipeDirection ValidDirections = FingerGestures.SwipeDirection.All;

    public override string GetDefaultEventMessageName()
    {
        return "OnSwipe";
    }

    // later: recognize swipes from the fingers
}
