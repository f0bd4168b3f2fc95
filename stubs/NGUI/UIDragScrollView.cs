// Stand-in for NGUI's UIDragScrollView (NGUI is not available here): passes the presses and drags
// that UICamera sends to its object (an item of a list) on to its scroll view.
using System;
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    /// <summary>The scroll view the item drags; without one, the nearest in its parents.</summary>
    public UIScrollView scrollView;

    void Start()
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
    }

    void OnPress(bool pPressed)
    {
        if (scrollView != null && NGUITools.GetActive(this)) scrollView.Press(pPressed);
    }

    void OnDrag(Vector2 pDelta)
    {
        if (scrollView != null && NGUITools.GetActive(this)) scrollView.Drag(pDelta);
    }
}
