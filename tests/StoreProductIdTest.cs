using UnityEngine;
using Xunit;

/// <summary>
/// The store jobs rest on GameStoreProductId indexing GamePluginManager's bundle ids.
/// </summary>
public class StoreProductIdTest
{
    [Fact]
    public void VisibleProductsMapToTheirBundleIdsAndHiddenOnesToNone()
    {
        Engine.Reset();
        GamePluginManager tManager = GamePluginManager.ShareManager;

        Assert.EndsWith(".unlockall", tManager.StoreProductBundleIdentifier(GameStoreProductId.Unlock_All));
        Assert.EndsWith(".veils_gloves_shoes", tManager.StoreProductBundleIdentifier(GameStoreProductId.Veils_Gloves_Shoes));
        Assert.Null(tManager.StoreProductBundleIdentifier(GameStoreProductId.Hidden_Cinderella));
    }
}
