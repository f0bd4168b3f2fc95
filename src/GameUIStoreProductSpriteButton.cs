/*
 * Store product button that shows a product's sprite, localized title and price, and keeps its two
 * labels drawn just above the button sprite. Setting StoreProductData copies the product's UI data
 * into contentData, sets the normal sprite and refreshes both labels. UpdatePriceLabel is public,
 * so the price can be refreshed on its own.
 */
using UnityEngine;

public class GameUIStoreProductSpriteButton : TallenorUISpriteButton
{
	public UILabel titleLabel;
	public UILabel priceLabel;
	
	private TallenorStoreProductItemData mProductData				= null;
	
	public TallenorStoreProductItemData StoreProductData
	{
		get {return mProductData;}
		set
		{
			mProductData 										= value;
			contentData											= mProductData.UIData;
			
			target.spriteName 									= contentData.normalSprite;
			target.MakePixelPerfect();
			
			UpdateTitleLabel();
			UpdatePriceLabel();
		}
	}
	
	public void UpdatePriceLabel()
	{
		if (null == mProductData)
		{
			return;
		}
		
		if (null == priceLabel)
		{
			return;
		}
		
		// Obtained products show the localized unlocked text in place of a price; a null or empty
		// price shows nothing.
		if (true == mProductData.IsContentsObtained)
		{
			priceLabel.text 									= Localization.Get("txt_store_product_unlocked");
		}
		else
		{
			if (null == mProductData.Price || 0 == mProductData.Price.Length)
			{
				priceLabel.text 								= string.Empty;
			}
			else
			{
				priceLabel.text									= mProductData.CurrencySymbol + mProductData.Price;
			}
		}
		
		priceLabel.MakePixelPerfect();
	}
	
	private void UpdateTitleLabel()
	{
		if (null == mProductData)
		{
			return;
		}
		
		if (null == titleLabel)
		{
			return;
		}
		
		titleLabel.text											= Localization.Get(mProductData.Title);
		titleLabel.MakePixelPerfect();
	}
	
	/// <summary>
	/// The title goes 1 above the button and the price 2 above, so depth 10 gives 11 and 12.
	/// </summary>
	public override int Depth
	{
		get { return base.Depth; }
		set
		{
			base.Depth 											= value;
			
			if (null != titleLabel)
			{
				titleLabel.depth 								= value + 1;
			}
			
			if (null != priceLabel)
			{
				priceLabel.depth 								= value + 2;
			}
		}
	}
	
	public UIAtlas UiAtlas
	{
		set
		{
			target.atlas										= value;
		}
	}
	
	protected override void Init()
	{
		base.Init();
		
		// Unassigned labels are found by case-insensitive name: the first child containing "title"
		// or "price" fills each, and a name with both words fills only the title when it is still
		// empty.
		if (null == titleLabel || null == priceLabel)
		{
			UILabel[] allLabels									= GetComponentsInChildren<UILabel>();
			foreach (UILabel tmpLabel in allLabels)
			{
				string tmpLabelNameLowerCase					= tmpLabel.name.ToLower();
				if (null == titleLabel && tmpLabelNameLowerCase.Contains("title"))
				{
					titleLabel									= tmpLabel;
				}
				else if (null == priceLabel && tmpLabelNameLowerCase.Contains("price"))
				{
					priceLabel									= tmpLabel;
				}
			}
		}
	}
}
