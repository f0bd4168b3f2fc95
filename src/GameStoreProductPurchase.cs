using UnityEngine;
using System.Collections;

/// <summary>
/// Put on the store's purchase prefab: runs one purchase (with its preview) or one restore, then
/// calls onProcessFinished and removes itself.
/// </summary>
[AddComponentMenu("Game/Global/Store Product Purchase")]
public class GameStoreProductPurchase : MonoBehaviour
{
	public System.Action onProcessFinished;
	
	// The preview popup: a UIDressPanel with the UIPopupStoreProductContent, inactive until shown.
	public UIDressPanel previewPanel									= null;
	
	/// <summary>
	/// Shows the product's preview over the store behind the screen mask, buys the product through
	/// the plugin manager (its billing dialog and answer come over the preview), then closes the
	/// preview unless back closed it already.
	/// </summary>
	public IEnumerator ProcessPreviewPurchase(TallenorStoreProductItemData pProductData)
	{
		GameMainController gameController								= GameMainController.SharedController;
		
		transform.parent												= gameController.ScreenRootTrans;
		transform.localPosition											= Vector3.zero;
		transform.localScale											= Vector3.one;
		gameController.ShowScreenMask(true);
		
		// The popup is activated first: its content finds its widgets among active children.
		previewPanel.gameObject.SetActive(true);
		UIPopupStoreProductContent popupContent							= previewPanel.GetComponent<UIPopupStoreProductContent>();
		popupContent.ContentTitle										= Localization.Get(pProductData.Title);
		if (!string.IsNullOrEmpty(pProductData.PreviewName))
		{
			popupContent.ContentTexture									= TallenorPlatformSpecialSettings.LoadResourceMatchDevice<Texture>(pProductData.PreviewName);
		}
		previewPanel.onDressPanelDisappeared							+= OnPreviewDisappeared;
		previewPanel.Appear();
		
		yield return StartCoroutine(GamePluginManager.ShareManager.StoreKitPurchaseProduct(pProductData.BundleId));
		
		if (!previewPanel.IsHided)
		{
			previewPanel.Disappear();
		}
		while (!previewPanel.IsHided)
		{
			yield return null;
		}
		
		gameController.ShowScreenMask(false);
		FinishProcess();
	}
	
	public IEnumerator ProcessRestore()
	{
		yield return StartCoroutine(GamePluginManager.ShareManager.StoreKitRestore());
		
		FinishProcess();
	}
	
	/// <summary>
	/// True when the back event was handled: a shown preview closes, and the process ends as soon
	/// as the purchase has been answered.
	/// </summary>
	public bool ProcessBackEvent()
	{
		if (!previewPanel.IsShowed)
		{
			return false;
		}
		
		previewPanel.Disappear();
		return true;
	}
	
	private void OnPreviewDisappeared(UIDressPanel pPanel)
	{
		pPanel.gameObject.SetActive(false);
	}
	
	private void FinishProcess()
	{
		if (null != onProcessFinished)
		{
			onProcessFinished();
		}
		
		Destroy(gameObject);
	}
}
