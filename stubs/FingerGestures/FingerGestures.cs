// Stand-in for FingerGestures 3.x's FingerGestures component (FingerGestures is not available
// here): the object that the game adds its gesture recognizers to, and the swipe directions. The
// recognizers read the touches of Input themselves.
using System;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    /// <summary>The direction of a swipe: the axis the finger moved most along.</summary>
    public enum SwipeDirection
    {
        Right = 1 << 0,
        Left = 1 << 1,
        Up = 1 << 2,
        Down = 1 << 3,
    }
}
