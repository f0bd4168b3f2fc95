/*
 * Switch sprite button that also carries a serialized string identifier, readable and writable
 * through ITallenorUIStringIdentifier.
 */
using UnityEngine;

[AddComponentMenu("Tallenor Common/Global Common/UI/Sprite Button - Switch (String ID)")]
public class TallenorUISwitchSpriteButtonWithStringID : TallenorUISwitchSpriteButton, ITallenorUIStringIdentifier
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
