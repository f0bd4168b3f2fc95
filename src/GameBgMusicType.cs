using UnityEngine;

/// <summary>
/// The background music moods; GameData maps each to its clip names.
/// </summary>
public enum GameBgMusicType
{
    Default,
    WeddingFlow,
}
