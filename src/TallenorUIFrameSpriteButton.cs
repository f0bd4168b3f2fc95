/*
 * Button widget drawn as a content sprite over a frame sprite. It shows the pressed state by
 * swapping the frame to a selected sprite, or by scaling the button up when there is no selected
 * frame or no content sprite. Init finds the two sprites, builds default content data from them,
 * chooses the mode and records the resting scale that Pressed later compares against and restores.
 */
using UnityEngine;

[AddComponentMenu("Tallenor Common/Global Common/UI/Sprite Button - Frame")]
public class TallenorUIFrameSpriteButton : TallenorUIWidget<TallenorUISpriteButtonData>
{
    public TallenorUIFrameSpriteButtonData contentData;

    public UISprite target;         // the sprite
    public UISprite frameTarget;    // frame sprite

    /// <summary>
    /// Chosen once in Init: true when there is no selected frame name or no content sprite.
    /// </summary>
    private bool usingScale = false; // using scale to zoom, not frame sprite
    public Vector3 selectedScaleRatio = new Vector3(1.1f, 1.1f, 1.1f);

    private Vector3 mScale;

    #region Properties
    public override bool Pressed
    {
        get
        {
            if (usingScale)
            {
                // In scale mode the button counts as pressed whenever its scale differs from the
                // one stored at Init, including changes made by other code.
                return (transform.localScale != mScale);
            }
            else
            {
                if (frameTarget == null)
                {
                    return false;
                }
                return (frameTarget.spriteName == contentData.frameSelectedSprite);
            }
        }
        set
        {
            // Needs frameTarget even in scale mode; when the component is disabled or has no
            // frame, setting does nothing.
            if ((enabled) && frameTarget != null)
            {
                if (usingScale)
                {
                    // E.g. a resting scale of 1 with the default ratio becomes 1.1 on each axis.
                    transform.localScale = value ? Vector3.Scale(mScale, selectedScaleRatio) : mScale;
                }
                else
                {
                    frameTarget.spriteName = value ? contentData.frameSelectedSprite : contentData.frameNormalSprite;
                    frameTarget.MakePixelPerfect();
                }
            }
        }
    }
    public override int Depth
    {
        get
        {
            if (frameTarget == null)
            {
                return 0;
            }
                
            return frameTarget.depth;
        }
        set
        {
            if (frameTarget != null)
            {
                frameTarget.depth = value;
                // The content sprite is kept one depth above the frame so it draws on top.
                if (target != null) target.depth = value + 1;
            }
        }
    }

    #endregion
    protected override void Init()
    {
        base.Init();

        // Missing sprites are filled in: the frame comes from this object's own UISprite, else the
        // first sprite whose name contains "frame" in any letter case; the content is the first
        // other sprite. GetComponentsInChildren includes this object, which is skipped as content
        // when it is the frame.
        if (target == null || frameTarget == null)
        {
            UISprite thisSprite = this.GetComponent<UISprite>();
            if (frameTarget == null && thisSprite != null)
            {
                frameTarget = thisSprite;
            }

            // import the sprites
            UISprite[] sprites = this.GetComponentsInChildren<UISprite>();
            foreach (UISprite sprite in sprites)
            {
                if (frameTarget == null && sprite.name.ToLower().Contains("frame"))
                {
                    frameTarget = sprite;
                }
                else if (target == null && sprite != frameTarget)
                {
                    target = sprite;
                }
            }
        }

        if (contentData == null)
        {
            // The selected frame is passed as null, overriding the constructor default, so
            // generated data always leads to scale mode.
            contentData = new TallenorUIFrameSpriteButtonData(target != null ? target.spriteName : null, frameTarget != null ? frameTarget.spriteName : null, null);
        }
        usingScale = string.IsNullOrEmpty(contentData.frameSelectedSprite) || target == null;
        mScale = transform.localScale;

        // frameTarget is used here without a check, so one must have been found.
        frameTarget.MakePixelPerfect();
        if (target != null) target.MakePixelPerfect();
    }
}
[System.Serializable]
public class TallenorUIFrameSpriteButtonData : TallenorUIWidgetData
{
    public string sprite;
    public string frameNormalSprite;
    public string frameSelectedSprite;

    #region Contructors
    public TallenorUIFrameSpriteButtonData( string pSprite, string pFrameNormalSprite = "dressup_btn_normal", string pFrameSelectedSprite = "dressup_btn_select" )
    {
        sprite = pSprite;
        frameNormalSprite = pFrameNormalSprite;
        frameSelectedSprite = pFrameSelectedSprite;
    }
    #endregion

    public override bool HasContent
    {
        // Content needs both the content sprite and the normal frame; the selected frame is
        // optional, its absence meaning scale mode.
        get { return !(string.IsNullOrEmpty(sprite) || string.IsNullOrEmpty(frameNormalSprite)); }
    }
}
