/*
 * Sprite button that can be locked: locking greys the main sprite, shows a lock sprite and blocks
 * pressing, while a release is still allowed.
 */
using UnityEngine;

[AddComponentMenu("Game/UI/Sprite Button [Lock](String ID)")]
public class TallenorUILockSpriteButtonWithStringID : TallenorUISpriteButtonWithStringID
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
            // When not assigned, takes the first UISprite found in any direct child's subtree,
            // searching the children in order, and keeps it.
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

    public override bool Pressed
    {
        get
        {
            return base.Pressed;
        }
        set
        {
            // Pressing is refused while locked, but setting false still passes, so a held button
            // can be released after locking.
            if (IsLocked && value)
            {
                return;
            }
            base.Pressed = value;
        }
    }
    #endregion
}
