using System;

/// <summary>
/// How an interaction is triggered: by entering its area, or by reaching its exact location. The
/// values are bits.
/// </summary>
[Flags]
public enum GameSceneInteractTriggerType
{
    InArea = 0x1,
    ReachLocation = 0x1 << 1,
}
