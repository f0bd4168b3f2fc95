/*
 * Sprite button that also carries a serialized string identifier, readable and writable through
 * ITallenorUIStringIdentifier.
 */
using UnityEngine;

[AddComponentMenu("Tallenor Common/Global Common/UI/Sprite Button (String ID)")]
public class TallenorUISpriteButtonWithStringID : TallenorUISpriteButton, ITallenorUIStringIdentifier
{
    public string stringId;
    #region - ITallenorUIStringIdentifier
    public string StringIdentifier
    {
        get { return stringId; }
        set { stringId = value; }
    }
    #endregion
}
