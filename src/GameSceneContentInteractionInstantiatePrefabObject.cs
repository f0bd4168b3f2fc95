/*
 * Spawns one randomly chosen Resources prefab under the trigger area, keeps the prefab's own local
 * pose, and destroys it after objectDuration seconds; the interaction ends at once, without
 * waiting for that.
 */
using UnityEngine;
using System.Collections;

public class GameSceneContentInteractionInstantiatePrefabObject : GameSceneContentInteraction {
	// public vars
	public string[] objectResNames;
	public float objectDuration = 5.0f;
	
	// MonoBehaviour's funcs
	protected override IEnumerator ProcessInteraction()
	{
		if (objectResNames == null || objectResNames.Length <= 0)
			yield break;
		
		// The integer Random.Range excludes its upper bound, so the index always lands inside the
		// array.
		string resName = objectResNames[Random.Range(0, objectResNames.Length)];
		GameObject obj = Instantiate(Resources.Load(resName, typeof(GameObject))) as GameObject;
		
		if (obj != null)
		{
			Transform objectTrans = obj.transform;
			// Assigning parent keeps the world pose, so the local values are saved and then
			// reapplied relative to the trigger area.
			Vector3 pos = objectTrans.localPosition;
			Quaternion rotation = objectTrans.localRotation;
			Vector3 scale = objectTrans.localScale;
			
			objectTrans.parent = triggerArea.transform;
			objectTrans.localPosition = pos;
			objectTrans.localRotation = rotation;
			objectTrans.localScale = scale;
			
			Destroy(obj, objectDuration);
		}
	}
}
