using UnityEngine;

/// <summary>
/// The store products. The first five are indices into GamePluginManager's product bundle
/// identifiers, in that array's order; the hidden ones lie beyond it and have no store identifier.
/// </summary>
public enum GameStoreProductId
{
    Unlock_All = 0,
    Dresses = 1,
    Invitations = 2,
    Jewelry_Hair = 3,
    Veils_Gloves_Shoes = 4,
    // given in the scene, never sold
    Hidden_Cinderella,
    Hidden_PrincessBell,
}
