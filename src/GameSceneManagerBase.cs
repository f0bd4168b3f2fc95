/*
 * Marks a scene manager with the game's scene identifier.
 */
using UnityEngine;

using Tallenor;

public class GameSceneManagerBase: TallenorSceneManagerBase
{
	public GameSceneId SceneId { get; set; }
} // class GameSceneManagerBase
