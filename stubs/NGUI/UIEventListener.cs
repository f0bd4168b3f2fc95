// Stand-in for NGUI's UIEventListener (NGUI is not available here): turns the NGUI messages that
// its object gets from UICamera (OnClick, OnPress, OnDrag) into calls of the delegates set on it.
using System;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool pIsPressed) { if (onPress != null) onPress(gameObject, pIsPressed); }
    void OnDrag(Vector2 pDelta) { if (onDrag != null) onDrag(gameObject, pDelta); }

    /// <summary>The listener of the object, added if it has none.</summary>
    public static UIEventListener Get(GameObject pGo)
    {
        UIEventListener tListener = pGo.GetComponent<UIEventListener>();
        if (tListener == null) tListener = pGo.AddComponent<UIEventListener>();
        return tListener;
    }
}
