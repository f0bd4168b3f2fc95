/*
 * Switch sprite button with a lock: locking greys the main sprite and shows a lock sprite, and
 * while locked the button can neither be pressed nor switched on, though it can still be released
 * or switched off.
 */
using UnityEngine;

[AddComponentMenu("Game/UI/Sprite Button - Switch [Lock](String ID)")]
public class TallenorUILockSwitchSpriteButtonWithStringID : TallenorUISwitchSpriteButtonWithStringID
{
    public UISprite lockSprite;
    private bool mIsLocked = false;

    #region Properties
    public bool IsLocked
    {
        get { return mIsLocked; }
        set
        {
            mIsLocked = value;
			// Locking only tints the sprite and toggles the lock sprite; the current on and
			// pressed states are left as they are.
			Target.color = mIsLocked ? Color.gray : Color.white;
            if (LockSprite != null)
            {
                LockSprite.enabled = mIsLocked;
            }
        }
    }
    private UISprite LockSprite
    {
        get
        {
            // Same lazy search as the non-switch lock button: the first UISprite under a direct
            // child, kept once found.
            if (lockSprite == null)
            {
                // import the lock sprite from child
                foreach (Transform childTrans in this.transform)
                {
                    lockSprite = childTrans.GetComponentInChildren<UISprite>();
                    if (lockSprite != null)
                    {
                        break;
                    }
                }
            }
            return lockSprite;
        }
    }
    #endregion

    #region External modifiers

    public override bool IsOn
    {
        get
        {
            return base.IsOn;
        }
        set
        {
            // Only turning on is blocked while locked; turning off passes, so a locked switch can
            // still be put in its off state.
            if (IsLocked && value)
            {
                return;
            }
            base.IsOn = value;
        }
    }

    public override bool Pressed
    {
        get
        {
            return base.Pressed;
        }
        set
        {
            if (IsLocked && value)
            {
                return;
            }
            base.Pressed = value;
        }
    }
    #endregion
}
