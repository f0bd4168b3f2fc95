/*
 * Declares the scene and transition identifiers and two plain data holders: GameSceneData pairs a
 * scene id with a manager name in Resources and an additive flag, and GameTransitionData names a
 * transition resource with its in, idle and out animation names.
 */
using UnityEngine;

public enum GameSceneId
{
	None = 0,
	Common,
	Load,
	Main,
	Dress,
	Photo,
	Gif,
	Photo_Image,
	Photo_Camera,
	Store,
	Wedding_Church,
	Wedding_Outdoor,
	Wedding_Select,
	Non = None, // the name GameMainController uses for no scene
}

public enum GameTransitionId
{
	None = 0,
	NormalFadeIn,
	NormalFadeOut,
	NormalHoleIn,
	NormalHoleOut,
	NormalLeftShutterIn,
	NormalLeftShutterOut,
}

class GameSceneData
{
	public GameSceneId sceneId;
	public string managerNameInResources;
	public bool isAdditive;
	
	/// <summary>
	/// pIsAdditive is optional, so isAdditive stays false unless a caller passes true.
	/// </summary>
	public GameSceneData(GameSceneId pSceneId, string pManagerName, bool pIsAdditive = false)
	{
		sceneId = pSceneId;
		managerNameInResources = pManagerName;
		isAdditive = pIsAdditive;		
	}
}

class GameTransitionData
{
	public string nameInResources;
	public string inAnimationName;
	public string idleAnimationName;
	public string outAnimationName;
	
	public GameTransitionData(string pName, string pInAnim, string pIdleAnim, string pOutAnim)
	{
		nameInResources = pName;
		inAnimationName = pInAnim;
		idleAnimationName = pIdleAnim;	
		outAnimationName = pOutAnim;
	}
}
