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
    protected override void Init()
    {
        base.Init();
        // Routes the serialized id through the property once base Init has run.
        StringIdentifier = stringId;
    }
}
