using UnityEngine;
using System.Collections;

/// <summary>
/// Put on the store's purchase prefab: runs one purchase (with its preview) or one restore, then
/// calls onProcessFinished and removes itself.
/// </summary>
public class GameStoreProductPurchase : MonoBehaviour
{
    public System.Action onProcessFinished;

    public IEnumerator ProcessPreviewPurchase(TallenorStoreProductItemData pProductData)
    {
        // later (issue 6): show the product's preview in the UIPopupStoreProductContent, buy it
        // through GamePluginManager.StoreKitPurchaseProduct(pProductData.BundleId), then call
        // onProcessFinished and destroy this object.
        yield break;
    }

    public IEnumerator ProcessRestore()
    {
        // later (issue 6): restore through GamePluginManager.StoreKitRestore, then call
        // onProcessFinished and destroy this object.
        yield break;
    }

    /// <summary>
    /// True when the back event was handled.
    /// </summary>
    public bool ProcessBackEvent()
    {
        // later (issue 6): close the open preview, ending the process.
        return false;
    }
}
