// Stand-in for NGUI's UIScrollView (NGUI is not available here): a panel whose content the finger
// drags; keeps its settings and the drag amount asked for.
using System;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
        Custom,
    }

    public enum DragEffect
    {
        None,
        Momentum,
        MomentumAndSpring,
    }

    public enum ShowCondition
    {
        Always,
        OnlyIfNeeded,
        WhenDragging,
    }

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel = true;
    public bool disableDragIfFits = false;
    public bool smoothDragStart = true;
    public bool iOSDragEmulation = true;
    public float scrollWheelFactor = 0.25f;
    public float momentumAmount = 35f;
    public Vector2 customMovement = new Vector2(1f, 0f);
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

    protected bool mPressed = false;
    protected Vector2 mDragAmount = Vector2.zero;

    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    public bool isDragging
    {
        get { return mPressed; }
    }

    public bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); }
    }

    public bool canMoveVertically
    {
        get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
    }

    public void SetDragAmount(float pX, float pY, bool pUpdateScrollbars)
    {
        // later: move the content (clipOffset and position) to the drag amount
        mDragAmount = new Vector2(Mathf.Clamp01(pX), Mathf.Clamp01(pY));
    }

    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, false);
    }

    public void UpdatePosition()
    {
    }

    public void UpdateScrollbars()
    {
    }

    public void MoveRelative(Vector3 pRelative)
    {
        // later: move the content and the panel's clipOffset
        transform.localPosition = transform.localPosition + pRelative;
    }

    public bool RestrictWithinBounds(bool pInstant)
    {
        return false;
    }

    public void Press(bool pPressed)
    {
        mPressed = pPressed;
    }

    public void Drag()
    {
        // later: follow the touch (UICamera.currentTouch)
    }

    public void Scroll(float pDelta)
    {
    }
}
