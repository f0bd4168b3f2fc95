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
    // always empty in GameData; kept as given (inferred: a preview picture's name)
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
            if (mContents != null)
            {
                foreach (TallenorStoreProductItemContentBaseData content in mContents)
                {
                    if (!content.IsObtained())
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    public void Purchase()
    {
        // later (issue 6): obtain every content as newly purchased (Obtain(true)) and record the
        // purchase in PlayerPrefs under mEncryptionPrefix with a check value, as GameData stores
        // its other states. Nothing is obtained or recorded before then.
    }

    public void LoadPurchaseStatus()
    {
        // later (issue 6): if a purchase of mBundleId is recorded and its check value matches,
        // obtain every content without marking it new (Obtain(false)).
    }
}
