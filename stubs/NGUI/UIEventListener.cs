// Stand-in for NGUI's UIEventListener (NGUI is not available here): turns the NGUI messages that
// its object gets (OnClick, OnPress, ...) into calls of the delegates set on it.
using System;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject draggedObject);
    public delegate void KeyCodeDelegate(GameObject go, KeyCode key);

    public object parameter;

    public VoidDelegate onSubmit;
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onHover;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;
    public FloatDelegate onScroll;
    public VectorDelegate onDrag;
    public ObjectDelegate onDrop;
    public KeyCodeDelegate onKey;

    void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    void OnHover(bool pIsOver) { if (onHover != null) onHover(gameObject, pIsOver); }
    void OnPress(bool pIsPressed) { if (onPress != null) onPress(gameObject, pIsPressed); }
    void OnSelect(bool pSelected) { if (onSelect != null) onSelect(gameObject, pSelected); }
    void OnScroll(float pDelta) { if (onScroll != null) onScroll(gameObject, pDelta); }
    void OnDrag(Vector2 pDelta) { if (onDrag != null) onDrag(gameObject, pDelta); }
    void OnDrop(GameObject pGo) { if (onDrop != null) onDrop(gameObject, pGo); }
    void OnKey(KeyCode pKey) { if (onKey != null) onKey(gameObject, pKey); }

    /// <summary>The listener of the object, added if it has none.</summary>
    public static UIEventListener Get(GameObject pGo)
    {
        UIEventListener tListener = pGo.GetComponent<UIEventListener>();
        if (tListener == null) tListener = pGo.AddComponent<UIEventListener>();
        return tListener;
    }
}
