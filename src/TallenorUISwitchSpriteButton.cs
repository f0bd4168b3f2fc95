/*
 * Two-state sprite button with separate normal and selected sprites for the on and off states.
 * IsOn swaps to the new state's normal sprite and then reapplies the pressed state, so what is
 * shown depends on both flags. Pressed swaps to the selected sprite of the current state or, when
 * that state has none, scales the button. Init settles the sprite names, then applies Pressed and
 * IsOn in that order.
 */
using UnityEngine;

[AddComponentMenu("Tallenor Common/Global Common/UI/Sprite Button - Switch")]
public class TallenorUISwitchSpriteButton : TallenorUIWidget<TallenorUISwitchSpriteButtonData>
{
    public TallenorUISwitchSpriteButtonData contentData;

    public bool isOn = false;

    public UISprite target;
    public Vector3 selectedScaleRatio = new Vector3(1.1f, 1.1f, 1.1f);

    private bool mIsPressed = false;

    private Vector3 mScale;

	#region Properties
    public virtual bool IsOn
    {
        get 
		{ 
			return isOn; 
		}
		set
		{
			// The pressed state is saved and reapplied after the switch, so a held button shows
			// the new state's selected sprite or scale instead of staying on its normal sprite.
			bool pressed = this.Pressed;
            isOn = value;
            if ((enabled) && Target != null)
            {
                if (isOn)
                {
                    // Only a null name is skipped, leaving the sprite as it was.
                    if (contentData.normalSprite != null)
                    {
                        Target.spriteName = contentData.normalSprite;
                        Target.MakePixelPerfect();
                    }
                }
                else
                {
                    if (contentData.offNormalSprite != null)
                    {
                        Target.spriteName = contentData.offNormalSprite;
                        Target.MakePixelPerfect();
                    }
                }
            }
			this.Pressed = pressed;
		}
    }
    
	public override bool Pressed
	{
		get { return mIsPressed; }
		set 
        {
            mIsPressed = value;
			if ((enabled) && Target != null)
			{
                // Scale mode is chosen per state: on uses selectedSprite and off uses
                // offSelectedSprite, so one state may scale while the other swaps sprites.
                if (UsingScale)
                {
				    transform.localScale = mIsPressed ? Vector3.Scale(Scale, selectedScaleRatio) : Scale;
                }
                else
                {
                    if (isOn)
                    {
                        // Sprite choice from both flags: on and pressed gives selectedSprite, on
                        // and released normalSprite, off and pressed offSelectedSprite, off and
                        // released offNormalSprite.
                        Target.spriteName = mIsPressed ? contentData.selectedSprite : contentData.normalSprite;
                    }
                    else
                    {
                        Target.spriteName = mIsPressed ? contentData.offSelectedSprite : contentData.offNormalSprite;
                    }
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
            // Defaults use empty names for all four sprites; the normal sprite is then filled from
            // the sprite shown.
            contentData = new TallenorUISwitchSpriteButtonData(string.Empty, string.Empty, string.Empty, string.Empty );
        }
        if (string.IsNullOrEmpty(contentData.normalSprite))
        {
            contentData.normalSprite = Target.spriteName;
        }

        // Target is required here since it is used without a check.
        Target.spriteName = contentData.normalSprite;
        Pressed = mIsPressed;
        // IsOn runs last; it applies the state's normal sprite and then calls Pressed again, so
        // the final look covers both flags.
        IsOn = isOn;
    }
    protected bool UsingScale
    {
        get
        {
            if (Target == null)
            {
                return true;
            }
            return isOn 
                ? string.IsNullOrEmpty(contentData.selectedSprite) 
                : string.IsNullOrEmpty(contentData.offSelectedSprite);
        }
    }
    
    #region - Components
    
    protected UISprite Target
    {
        get
        {
            if (target == null)
            {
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
			// Zero marks the resting scale as not yet captured; it is read from the transform on
			// first need.
			if (mScale == Vector3.zero)
            {
                mScale = transform.localScale;
            }
            return mScale;
        }
    }
}
[System.Serializable]
public class TallenorUISwitchSpriteButtonData : TallenorUISpriteButtonData
{
    public string offNormalSprite;
    public string offSelectedSprite;

    #region Contructors
    public TallenorUISwitchSpriteButtonData( string pOnNormalSprite, string pOnSelectedSprite, string pOffNormalSprite, string pOffSelectedSprite )
        :base( pOnNormalSprite, pOnSelectedSprite )
    {
        offNormalSprite = pOffNormalSprite;
        offSelectedSprite = pOffSelectedSprite;
    }
    #endregion

    public override bool HasContent
    {
        // The off state needs its own normal sprite besides the on-state normal sprite; the
        // inherited normal and selected sprites serve as the on-state pair.
        get { return base.HasContent && !string.IsNullOrEmpty(offNormalSprite); }
    }
}
