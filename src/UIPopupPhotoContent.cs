using UnityEngine;

[AddComponentMenu("Game/UI/Popup Photo - Content")]
public class UIPopupPhotoContent : MonoBehaviour
{
	public GameObject photoBackground										= null;		
	private UITexture mUITexture											= null;
	private bool mBackgroundIsGrown											= false;
  
	public Texture TextureContent
	{
		set
		{
			if (null == mUITexture) 
			{
				mUITexture													= GetComponent<UITexture>();
			}
			
			mUITexture.mainTexture											= value;
			
			// Stretch the texture area.
			
			float widthVal													= 0.0f;
			float heightVal													= 0.0f;
			
			if (null != value)
			{
				widthVal													= value.width;
				heightVal													= value.height;
			}
			else
			{	
				// Adjust the popup according to the Resolution Ratio
				
				widthVal													= Screen.width;
				heightVal													= Screen.height;
			}
			
			// Ratio of the image aspect to the widget aspect. For a 400x300 widget and an 800x400
			// image, 300*800 / (400*400) = 1.5, so the width becomes 600. A null texture uses the
			// screen aspect.
			StretchPopup((mUITexture.height * widthVal) / (mUITexture.width * heightVal));
		}
	}
  
	private void StretchPopup(float pStretchRatio)
	{
		// An exact 1 means the aspects already match, so the background is left as it is.
		if (1.0f == pStretchRatio)
		{
			return;
		}
	
		mUITexture.width												= (int)(pStretchRatio * mUITexture.width);
		if (null != photoBackground)
		{
			UIWidget uiWidget											= photoBackground.GetComponent<UIWidget>();
			// The background keeps a horizontal margin equal to its vertical one, then, the first
			// time only, grows 30 taller and moves 15 down.
			uiWidget.width												= mUITexture.width + (uiWidget.height - (mBackgroundIsGrown ? 30 : 0) - mUITexture.height);
			if (false == mBackgroundIsGrown)
			{
				uiWidget.height											+= 30;
				uiWidget.transform.localPosition						+= 15.0f * Vector3.down;
				mBackgroundIsGrown										= true;
			}
		}
	}
}
