using UnityEngine;

/// <summary>
/// The stores the game is built for.
/// </summary>
public enum TallenorPlatform
{
    iOS,
    GooglePlay,
    Amazon,
}
