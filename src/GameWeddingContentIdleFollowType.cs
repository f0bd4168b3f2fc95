using UnityEngine;

/// <summary>
/// What a wedding role is attached to while idle: nothing (it stands on its own place), a hand of
/// the main character, or the bridegroom.
/// </summary>
public enum GameWeddingContentIdleFollowType
{
    None = 0,
    MainCharacter_HandLeft,
    MainCharacter_HandRight,
    Bridegroom,
}
