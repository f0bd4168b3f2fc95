using System;

/// <summary>
/// The gestures a scene may accept. The values are bits, so a scene keeps its valid gestures as
/// one combined value.
/// </summary>
[Flags]
public enum TallenorGestureType
{
    None = 0,
    Tap = 0x1,
    Drag = 0x1 << 1,
    Pinch = 0x1 << 2,
    Swipe = 0x1 << 3,
    TwoFingerDrag = 0x1 << 4,
}
