/*
 * Dress icon button with optional select, lock and new overlays, each shown or hidden by its flag.
 * Init finds unassigned overlays by child name and reapplies the stored flags. ItemData swaps the
 * icon sprite and pairs each UseUiAtlas on the icon pack bundle with an UnuseUiAtlas when the item
 * changes.
 */
using UnityEngine;

public class UIDressIconItem : TallenorUISpriteButton, ITallenorUIDressIconWidget
{
	// Selected State
	public UISprite selectTarget;
	private bool mIsSelected;
	
	// Locked State
	public UISprite lockTarget;
	private bool mIsLocked;
	
	// New State
	public UISprite newTarget;
	private bool mIsNew;
	
	// Item Data
	private TallenorDressCategoryIconItemData mItemData;
	
	public bool Selected
	{
		get {return mIsSelected;}
		set
		{
			mIsSelected										= value;
			if (null != selectTarget)
			{
				selectTarget.gameObject.SetActive(value);
			}
		}
	}
	
	public bool Locked
	{
		get {return mIsLocked;}
		set
		{
			mIsLocked										= value;
			if (null != lockTarget)
			{
				lockTarget.gameObject.SetActive(value);
			}
		}
	}
	
	public bool IsNew
	{
		get {return mIsNew;}
		set
		{
			mIsNew											= value;
			if (null != newTarget)
			{
				newTarget.gameObject.SetActive(value);
			}
		}
	}
	
	/// <summary>
	/// Overlays stack above the icon: select at +1, lock at +2, new at +3.
	/// </summary>
	public override int Depth
	{
		get { return base.Depth; }
		set
		{
			base.Depth 										= value;
			
			if (null != selectTarget)
			{
				selectTarget.depth 							= value + 1;
			}
			
			if (null != lockTarget)
			{
				lockTarget.depth 							= value + 2;
			}
			
			if (null != newTarget)
			{
				newTarget.depth 							= value + 3;
			}
		}
	}
	
	protected override void Init()
	{
		base.Init();
		
		if (null == selectTarget || null == lockTarget || null == newTarget)
		{
			// Includes inactive children, since overlays may start hidden; the icon's own target
			// is skipped, and each overlay takes the first name containing its word.
			UISprite[] allSprites							= GetComponentsInChildren<UISprite>(true);
			foreach (UISprite tmpSprite in allSprites)
			{
				if (tmpSprite == target)
				{
					continue;
				}
				
				string tmpSpriteNameLowerCase				= tmpSprite.name.ToLower();
				if (null == selectTarget && tmpSpriteNameLowerCase.Contains("select"))
				{
					selectTarget							= tmpSprite;
				}
				else if (null == lockTarget && tmpSpriteNameLowerCase.Contains("lock"))
				{
					lockTarget								= tmpSprite;
				}
				else if (null == newTarget && tmpSpriteNameLowerCase.Contains("new"))
				{
					newTarget								= tmpSprite;
				}
			}
		}
		
		// Sets each overlay's active state to match the flag held before Init.
		Selected											= mIsSelected;
		Locked												= mIsLocked;
		IsNew												= mIsNew;
	}
	
	public TallenorDressCategoryIconItemData ItemData
	{
		get { return mItemData; }
		set
		{
			// Releases the previous item's atlas use and clears its sprite. If the new item has no
			// bundle, the atlas stays null and only the sprite name is set; assigning null clears
			// the icon.
			if (null != mItemData)
			{
				if (null != mItemData.linkedIconPackBundleData)
				{
					mItemData.linkedIconPackBundleData.UnuseUiAtlas(mItemData.itemInfo.iconInUiAtlas);
				}
				
				target.atlas								= null;
				target.spriteName							= null;
			}
			
			mItemData										= value;
			if (null != mItemData)
			{
				if (null != mItemData.linkedIconPackBundleData)
				{
					target.atlas							= mItemData.linkedIconPackBundleData.UseUiAtlas(mItemData.itemInfo.iconInUiAtlas);
				}
				
				target.spriteName							= mItemData.itemInfo.icon;
				target.MakePixelPerfect();
			}
		}
	}
}
