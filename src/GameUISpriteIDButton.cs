/*
 * Sprite button that exposes its inspector-set buttonId through IGameUIButtonIdentifier.
 */
using UnityEngine;

[AddComponentMenu("Game/UI/Sprite Button (ID)")]
public class GameUISpriteIDButton : TallenorUISpriteButton, IGameUIButtonIdentifier
{
	public GameButtonId buttonId;
	
	GameButtonId IGameUIButtonIdentifier.ButtonId
	{
		get { return buttonId; }
	}
}
