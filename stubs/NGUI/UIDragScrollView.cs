// Stand-in for NGUI's UIDragScrollView (NGUI is not available here): passes the presses and drags
// of its object on to its scroll view.
using System;
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void Start()
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
    }

    void OnPress(bool pPressed)
    {
        if (scrollView != null && enabled && NGUITools.GetActive(gameObject)) scrollView.Press(pPressed);
    }

    void OnDrag(Vector2 pDelta)
    {
        if (scrollView != null && NGUITools.GetActive(this)) scrollView.Drag();
    }

    void OnScroll(float pDelta)
    {
        if (scrollView != null && NGUITools.GetActive(this)) scrollView.Scroll(pDelta);
    }
}
