using UnityEngine;

/// <summary>
/// The icon widget that a dress item is linked to, so the dress controller can mark the item as
/// worn or no longer new.
/// </summary>
public interface ITallenorUIDressIconWidget
{
    bool Selected { set; }
    bool IsNew { set; }
}
