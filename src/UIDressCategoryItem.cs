/*
 * Category button whose sprite and frame are taken from the assigned TallenorDressCategoryData,
 * for content loaded at runtime.
 */
using UnityEngine;

[AddComponentMenu("Game/UI/Dress Item - (Button) Category")]
public class UIDressCategoryItem : TallenorUIFrameSpriteButton
{
	TallenorDressCategoryData mCategoryData;
	
	public UIAtlas ItemUIAtlas
	{
		// Reads the frame's atlas when the icon sprite has none; the setter writes both, skipping
		// any that already match.
		get { return null == target.atlas ? frameTarget.atlas : target.atlas; }
		set
		{
			if (target.atlas != value)
			{
				target.atlas								= value;
			}
			
			if (frameTarget.atlas != value)
			{
				frameTarget.atlas							= value;
			}
		}
	}
	
	public TallenorDressCategoryData ItemData
	{
		get { return mCategoryData; }
		set
		{
			mCategoryData									= value;
			// The cast throws InvalidCastException if uiItemData is another type; the selected
			// frame sprite is copied, but only the normal frame is shown here.
			TallenorUIFrameSpriteButtonData uiData				= (TallenorUIFrameSpriteButtonData)mCategoryData.uiItemData;
			
			// Dynamically Loading Support.
			contentData.sprite								= uiData.sprite;
			contentData.frameNormalSprite					= uiData.frameNormalSprite;
			contentData.frameSelectedSprite					= uiData.frameSelectedSprite;
		
			target.spriteName								= contentData.sprite;
			frameTarget.spriteName							= contentData.frameNormalSprite;
		}
	}
}
