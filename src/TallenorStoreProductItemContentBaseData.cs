using UnityEngine;

/// <summary>
/// Base of what a store product gives. Obtain unlocks it (pIsPurchasedNew is false when a recorded
/// purchase is loaded again); IsObtained says whether it is already unlocked.
/// </summary>
public abstract class TallenorStoreProductItemContentBaseData
{
    public abstract bool IsObtained();

    public abstract void Obtain(bool pIsPurchasedNew);
}
