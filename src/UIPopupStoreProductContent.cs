/*
 * Popup content that sets a preview texture and a title, looking up the child UITexture or UILabel
 * on first use when none is assigned.
 */
using UnityEngine;

[AddComponentMenu("Game/UI/Popup StoreProduct - Content")]
public class UIPopupStoreProductContent : MonoBehaviour
{
	public UITexture previewTexture										= null;
	public UILabel titleLabel											= null;
	
	public Texture ContentTexture
	{
		set
		{
			if (null == previewTexture)
			{
				previewTexture											= GetComponentInChildren<UITexture>();
			}
			
			// MakePixelPerfect sizes the widget to the new texture.
			previewTexture.mainTexture									= value;
			previewTexture.MakePixelPerfect();
		}
	}
	
	public string ContentTitle
	{
		set
		{
			if (null == titleLabel)
			{
				titleLabel												= GetComponentInChildren<UILabel>();
			}
			
			titleLabel.text												= value;
		}
	}
}
