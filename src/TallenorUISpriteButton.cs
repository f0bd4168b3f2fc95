/*
 * Sprite button that shows the pressed state by swapping to a selected sprite, or by scaling up
 * when no selected sprite is set or no sprite is found. The pressed flag is stored even while the
 * component is disabled, and Init reapplies it once the sprite names are settled.
 */
using UnityEngine;

[AddComponentMenu("Tallenor Common/Global Common/UI/Sprite Button")]
public class TallenorUISpriteButton : TallenorUIWidget<TallenorUISpriteButtonData>
{
    public TallenorUISpriteButtonData contentData;

    public UISprite target;
    public Vector3 selectedScaleRatio = new Vector3(1.1f, 1.1f, 1.1f);

    private bool mIsPressed = false;

    private Vector3 mScale;

	#region Properties
	public override bool Pressed
	{
		get { return mIsPressed; }
		set 
        {
            mIsPressed = value;
			// The flag is kept even when the visual change is skipped, so Init can apply it later.
			if ((enabled) && Target != null)
			{
                if (UsingScale)
                {
				    // Scale is the resting scale, captured on first use, so the ratio is not
				    // stacked: pressing twice still gives 1.1 times rest.
				    transform.localScale = value ? Vector3.Scale(Scale, selectedScaleRatio) : Scale;
                }
                else
                {
                    Target.spriteName = value ? contentData.selectedSprite : contentData.normalSprite;
                    Target.MakePixelPerfect();
                }
			}
        }
    }
	public override int Depth
    {
        get
        {
            if (Target == null)
            {
                return 0;
            }
            return Target.depth;
        }
        set
        {
            if (Target != null)
            {
                Target.depth = value;
            }
        }
    }
	
	#endregion
    protected override void Init()
    {
        base.Init();

        if (contentData == null)
        {
            contentData = new TallenorUISpriteButtonData(string.Empty, string.Empty);
        }
        // An unset normal sprite is taken from the sprite currently shown; Target is required here
        // since it is used without a check.
        if (string.IsNullOrEmpty(contentData.normalSprite))
        {
            contentData.normalSprite = Target.spriteName;
        }

        Target.spriteName = contentData.normalSprite;
        // Reapplies the stored pressed state, which in scale mode also captures the resting scale.
        Pressed = mIsPressed;
    }
    protected bool UsingScale
    {
        get
        {
            if (Target == null)
            {
                return true;
            }
            return string.IsNullOrEmpty(contentData.selectedSprite);
        }
    }
    
    #region - Components
    
    protected UISprite Target
    {
        get
        {
            if (target == null)
            {
                // GetComponentInChildren checks this object first, so its own sprite wins over its
                // children's.
                target = this.GetComponentInChildren<UISprite>();
            }
            return target;
        }
    }
    #endregion

    private Vector3 Scale
    {
        get 
		{
			// Zero marks the resting scale as not yet captured; the current local scale is read on
			// first need, and read again each time while the scale really is zero.
			if (mScale == Vector3.zero)
            {
                mScale = transform.localScale;
            }
            return mScale;
        }
    }
}
[System.Serializable]
public class TallenorUISpriteButtonData : TallenorUIWidgetData
{
    public string normalSprite;
    public string selectedSprite;

    #region Contructors
    public TallenorUISpriteButtonData( string pNomalSprite, string pSelectSprite = null )
    {
        normalSprite = pNomalSprite;
        selectedSprite = pSelectSprite;
    }
    #endregion

    public override bool HasContent
    {
        // Only the normal sprite is needed; a missing selected sprite means scale mode.
        get { return !string.IsNullOrEmpty(normalSprite); }
    }
}
