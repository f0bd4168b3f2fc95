/*
 * Passes trigger enter and exit events for the interaction's targetTrans on to that interaction,
 * looking for the interaction in the parents on Start if none is assigned.
 */
using UnityEngine;

public class GameSceneContentInteractionArea : MonoBehaviour {
	public GameSceneContentInteraction contentInteraction;
	
	void Start() {
		if (contentInteraction == null)
			contentInteraction = TallenorGlobalDefs.FindInParents<GameSceneContentInteraction>(gameObject);
	}
	
	void OnTriggerEnter(Collider other) {
		if (contentInteraction == null)
			return;
		
		// Only the collider sitting on exactly targetTrans counts; colliders on its children or on
		// other objects are ignored.
		if (other.transform != contentInteraction.targetTrans)
			return;
		
		contentInteraction.OnTriggerAreaEnter();
	}
	
	void OnTriggerExit(Collider other) {
		if (contentInteraction == null)
			return;
		
		if (other.transform != contentInteraction.targetTrans)
			return;
		
		contentInteraction.OnTriggerAreaExit();
	}
}
