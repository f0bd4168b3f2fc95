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
    protected override void Init()
    {
        base.Init();
        // Routes the serialized id through the property once base Init has run.
        StringIdentifier = stringId;
    }
}
