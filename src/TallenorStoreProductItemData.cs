using UnityEngine;

/// <summary>
/// A store product: its store bundle id, title key, button data, the price and currency that
/// billing fills in, and the contents it gives. A purchase is recorded in PlayerPrefs under the
/// encryption prefix, with a check value.
/// </summary>
public class TallenorStoreProductItemData
{
    private string mEncryptionPrefix;
    private string mBundleId;
    private string mTitle;
    private TallenorUISpriteButtonData mUIData;
    // always empty in GameData
    private string mPreviewName;
    private TallenorStoreProductItemContentBaseData[] mContents;

    private string mPrice;
    private string mCurrencySymbol;

    public TallenorStoreProductItemData(string pEncryptionPrefix, string pBundleId, string pTitle, TallenorUISpriteButtonData pUIData, string pPreviewName, TallenorStoreProductItemContentBaseData[] pContents)
    {
        mEncryptionPrefix = pEncryptionPrefix;
        mBundleId = pBundleId;
        mTitle = pTitle;
        mUIData = pUIData;
        mPreviewName = pPreviewName;
        mContents = pContents;
        mPrice = null;
        mCurrencySymbol = null;
    }

    public string BundleId
    {
        get { return mBundleId; }
    }

    /// <summary>
    /// A localization key.
    /// </summary>
    public string Title
    {
        get { return mTitle; }
    }

    public TallenorUISpriteButtonData UIData
    {
        get { return mUIData; }
    }

    public string Price
    {
        get { return mPrice; }
        set { mPrice = value; }
    }

    public string CurrencySymbol
    {
        get { return mCurrencySymbol; }
        set { mCurrencySymbol = value; }
    }

    /// <summary>
    /// True when every content is obtained, however it was obtained.
    /// </summary>
    public bool IsContentsObtained
    {
        get
        {
            foreach (TallenorStoreProductItemContentBaseData content in mContents)
            {
                if (!content.IsObtained())
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// The name the preview popup loads its picture by; empty when the product has none.
    /// </summary>
    public string PreviewName
    {
        get { return mPreviewName; }
    }

    /// <summary>
    /// Obtains every content as newly purchased and records the purchase. The caller saves the
    /// record (GameData.SaveRecord).
    /// </summary>
    public void Purchase()
    {
        ObtainContents(true);

        // The record is 1 under the hash of the bundle id, with a check value that hashes the
        // encryption prefix together with the bundle id and the record, as GameData stores its
        // other states.
        string tmpKeyForState = mBundleId.GetHashCode().ToString();
        PlayerPrefs.SetInt(tmpKeyForState, 1);
        string tmpKeyForVerification = (mBundleId + "_verification").GetHashCode().ToString();
        int tmpVerification = (mEncryptionPrefix + mBundleId + "1").GetHashCode();
        PlayerPrefs.SetInt(tmpKeyForVerification, tmpVerification);
    }

    /// <summary>
    /// A recorded purchase whose check value matches gives its contents again, not marked new: this
    /// runs at GameData.Init, before the dress packs are indexed. A missing or altered record gives
    /// nothing.
    /// </summary>
    public void LoadPurchaseStatus()
    {
        string tmpKeyForState = mBundleId.GetHashCode().ToString();
        if (!PlayerPrefs.HasKey(tmpKeyForState))
        {
            return;
        }
        int tmpState = PlayerPrefs.GetInt(tmpKeyForState);
        string tmpKeyForVerification = (mBundleId + "_verification").GetHashCode().ToString();
        int tmpVerification = (mEncryptionPrefix + mBundleId + tmpState.ToString()).GetHashCode();
        if (tmpState != 1 || tmpVerification != PlayerPrefs.GetInt(tmpKeyForVerification))
        {
            return;
        }
        ObtainContents(false);
    }

    private void ObtainContents(bool pIsPurchasedNew)
    {
        foreach (TallenorStoreProductItemContentBaseData content in mContents)
        {
            content.Obtain(pIsPurchasedNew);
        }
    }
}
