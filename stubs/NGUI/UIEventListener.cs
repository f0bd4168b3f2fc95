// Stand-in for NGUI's UIEventListener (NGUI is not available here): turns the OnClick message that
// its object gets from UICamera into a call of the delegate set on it.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    /// <summary>The listener of the object, added if it has none.</summary>
    public static UIEventListener Get(GameObject pGo)
    {
        UIEventListener tListener = pGo.GetComponent<UIEventListener>();
        if (tListener == null) tListener = pGo.AddComponent<UIEventListener>();
        return tListener;
    }
}
