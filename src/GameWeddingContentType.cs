using UnityEngine;

/// <summary>
/// The kinds of wedding content that GameData keeps a pack of: the venue, the roles and the props.
/// </summary>
public enum GameWeddingContentType
{
    Scene,
    Bridegroom,
    Bouquet,
    Ring,
    BridegroomRing,
    Pastor,
    Heart,
}
