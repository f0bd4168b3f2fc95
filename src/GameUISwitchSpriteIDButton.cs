/*
 * Switch sprite button that exposes its inspector-set buttonId through IGameUIButtonIdentifier.
 */
using UnityEngine;

[AddComponentMenu("Game/UI/Sprite Button (ID) - Switch")]
public class GameUISwitchSpriteIDButton : TallenorUISwitchSpriteButton, IGameUIButtonIdentifier
{
	public GameButtonId buttonId;
	
	GameButtonId IGameUIButtonIdentifier.ButtonId
	{
		get { return buttonId; }
	}
}
