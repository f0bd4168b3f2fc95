using UnityEngine;

/// <summary>
/// Base of the data a widget shows, such as its sprite names.
/// </summary>
[System.Serializable]
public abstract class TallenorUIWidgetData
{
    /// <summary>
    /// Whether the data gives the widget anything to show; subclasses name what they need.
    /// </summary>
    public virtual bool HasContent
    {
        get { return false; }
    }
}
