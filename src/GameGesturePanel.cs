using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Game gesture panel. It shows all possible gestures, such as Tap, Drag, TwoFingerDrag, Swipe.
/// </summary>
public class GameGesturePanel : MonoBehaviour
{
	/// <summary>
	/// The gesture types. The elements in gestureTypes should match in gestureIconTranses.
	/// </summary>
	public TallenorGestureType[] gestureTypes;
	public float gestureIconSpacing = 110.0f;
	public Transform[] gestureIconTranses = null;

	/// <summary>
	/// Resets the showed gesture types.
	/// </summary>
	public void ResetShowedGestureTypes (TallenorGestureType[] pGestureTypes)
	{
		foreach(Transform gestureIconTrans in gestureIconTranses) gestureIconTrans.gameObject.SetActive(false);
		// Every icon is hidden first, so a null or empty list leaves the panel empty.
		if (null == pGestureTypes || pGestureTypes.Length <= 0) return;

		foreach(TallenorGestureType gestureType in pGestureTypes)
		{
			if (!GestureIconMaps.ContainsKey(gestureType)) continue;
			GestureIconMaps[gestureType].gameObject.SetActive(true);
		}
		
		ResetGestureIconPositions();
	}

	public void HideGestureIcon (TallenorGestureType pGestureType)
	{
		if (!GestureIconMaps.ContainsKey(pGestureType)) return;
		// An icon that is already hidden is not laid out again.
		if (!GestureIconMaps[pGestureType].gameObject.activeSelf) return;

		GestureIconMaps[pGestureType].gameObject.SetActive(false);
		ResetGestureIconPositions();
	}

	Dictionary<TallenorGestureType, Transform> mGestureIconMaps = null;
	Dictionary<TallenorGestureType, Transform> GestureIconMaps
	{
		get
		{
			// The map is built once on first use, so later changes to the arrays are ignored.
			if (null == mGestureIconMaps)
			{
				// Types and icons are paired by index, up to the shorter array; any extra entries
				// get no icon.
				int iconNum = (gestureTypes.Length <= gestureIconTranses.Length) ? gestureTypes.Length : gestureIconTranses.Length;
				mGestureIconMaps = new Dictionary<TallenorGestureType, Transform>(iconNum);
				for(int i=0; i<iconNum; i++)
				{
					mGestureIconMaps.Add(gestureTypes[i], gestureIconTranses[i]);
				}
			}
			
			return mGestureIconMaps;
		}
	}

	void ResetGestureIconPositions ()
	{
		// Shown icons are laid out from x 0 in array order: with a spacing of 110, the positions
		// are 0, 110 and 220. While the panel is inactive they are put there at once.
		Vector3 iconPos = Vector3.zero;
		foreach(Transform gestureIconTrans in gestureIconTranses)
		{
			if (!gestureIconTrans.gameObject.activeSelf) continue;
			if (gameObject.activeInHierarchy) StartCoroutine(MoveGestureIcon(gestureIconTrans, iconPos));
			else gestureIconTrans.localPosition = iconPos;
			iconPos.x += gestureIconSpacing;
		}
	}

	IEnumerator MoveGestureIcon (Transform pGestureIconTrans, Vector3 pPos)
	{
		float duration = 1.0f;
		float time = 0;
		// The lerp factor grows with elapsed time, so the icon reaches its target within the
		// one-second duration; the assignment after the loop snaps it to the exact position.
		while(time < duration && pGestureIconTrans.localPosition != pPos)
		{
			yield return new WaitForEndOfFrame();

			time += Time.deltaTime;
			pGestureIconTrans.localPosition = Vector3.Lerp(pGestureIconTrans.localPosition, pPos, (time/duration));
		}
		
		pGestureIconTrans.localPosition = pPos;
	}
}
