using UnityEngine;

/// <summary>
/// Base of the Tallenor UI widgets. It turns NGUI's OnClick and OnPress messages into the
/// onWidgetClicked and onWidgetPressed delegates, and runs Init once, from Start, so that data set
/// on a widget right after it is instantiated is there when Init runs.
/// </summary>
public class TallenorUIWidget<T> : MonoBehaviour where T : TallenorUIWidgetData
{
    #region UI Widget Delegate
    // Delegate for widget is clicked
    public delegate void OnWidgetClicked(TallenorUIWidget<T> pWidget);
    // Delegate for widget is pressed or released
    public delegate void OnWidgetPressed(TallenorUIWidget<T> pWidget, bool pIsDown);
    #endregion

    // Clicked/Pressed Event Handlers
    public OnWidgetClicked onWidgetClicked = null;
    public OnWidgetPressed onWidgetPressed = null;

    private bool mIsPressed = false;
    private int mDepth = 0;

    #region Properties
    /// <summary>
    /// The base only keeps the state; subclasses show it. Press handlers set it, the widget never
    /// sets it by itself.
    /// </summary>
    public virtual bool Pressed
    {
        get { return mIsPressed; }
        set { mIsPressed = value; }
    }

    public virtual int Depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }
    #endregion

    /// <summary>
    /// Runs once, before the widget's first frame. Subclasses call base.Init() first.
    /// </summary>
    protected virtual void Init()
    {
    }

    protected void Start()
    {
        Init();
    }

    #region NGUI Messages
    /// <summary>
    /// Receives NGUI's click message on this object and forwards it to onWidgetClicked.
    /// </summary>
    protected void OnClick()
    {
        if (onWidgetClicked != null)
        {
            onWidgetClicked(this);
        }
    }

    /// <summary>
    /// Receives NGUI's press message (down, then up) and forwards it to onWidgetPressed.
    /// </summary>
    protected void OnPress(bool pIsDown)
    {
        if (onWidgetPressed != null)
        {
            onWidgetPressed(this, pIsDown);
        }
    }
    #endregion
}
