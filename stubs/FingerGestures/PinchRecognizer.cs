// Stand-in for FingerGestures 3.x's PinchRecognizer and PinchGesture (FingerGestures is not
// available here): two fingers that move towards or away from each other.
using System;
using UnityEngine;

public class PinchGesture : ContinuousGesture
{
    /// <summary>The change of the gap since the last update (pixels; positive when spreading).</summary>
    public float Delta { get; set; }
    /// <summary>The distance between the two fingers (pixels).</summary>
    public float Gap { get; set; }
}

public class PinchRecognizer : GestureRecognizerTS<PinchGesture>
{
    /// <summary>How far apart (cm) the fingers must move before it is a pinch.</summary>
    public float MinDistance = 0.25f;
    public float MinDOT = -0.7f;
    public float DeltaScale = 1f;

    /// <summary>A pinch always takes two fingers.</summary>
    public override int RequiredFingerCount
    {
        get { return 2; }
        set { }
    }

    public override string GetDefaultEventMessageName()
    {
        return "OnPinch";
    }

    // later: recognize pinches from the fingers
}
