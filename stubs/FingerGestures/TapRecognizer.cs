// Stand-in for FingerGestures 3.x's TapRecognizer and TapGesture (FingerGestures is not available
// here): a short touch that does not move.
using System;
using UnityEngine;

public class TapGesture : DiscreteGesture
{
    /// <summary>How many taps in a row.</summary>
    public int Taps { get; set; }
}

public class TapRecognizer : GestureRecognizerTS<TapGesture>
{
    public int RequiredTaps = 1;
    /// <summary>How far (cm) the finger may move and still tap.</summary>
    public float MoveTolerance = 0.5f;
    public float MaxDelayBetweenTaps = 0.5f;

    public override string GetDefaultEventMessageName()
    {
        return "OnTap";
    }

    // later: recognize taps from the fingers
}
