/*
 * Static helpers used across the game: a music setting, a resource name, a coroutine that frees
 * unused assets and memory, conversions from camera screen or viewport points to world points and
 * picked objects, UITexture fading and aspect-correct cropping, child creation and ancestor
 * lookup, and angle math. The only shared state is the music setting and the guard flag that stops
 * two asset cleanups from overlapping. The two IEnumerator methods are Unity coroutines and must
 * be run through StartCoroutine on a MonoBehaviour; the rest are plain calls.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using System;

public class TallenorGlobalDefs
{
	#region Settings
	public static bool Settings_MusicIsOn
	{
		get;
		set;
	}
	#endregion - Settings
	
    #region common resource names

    public static string ResourceName_TextureWhite = "texture_fade_white";

    #endregion

    #region Memory Operations
    /// <summary>
    /// Set while a cleanup runs; a second call made during that time ends at once instead of
    /// starting another unload.
    /// </summary>
    private static bool mAssetIsCleaning = false;

    public static IEnumerator CleanUnusedAssets()
    {
        if (mAssetIsCleaning)
        {
            yield break;
        }

        mAssetIsCleaning = true;

        float startTime = Time.time;
        // GetTotalMemory(false) reads the managed heap size without forcing a collection, so the
        // logged difference shows what the unload plus the collect below released.
        long memoryBeforeClean = System.GC.GetTotalMemory(false);

        yield return Resources.UnloadUnusedAssets();

        // Runs only after the unload has finished; Optimized mode lets the runtime decide whether
        // a full collection of all generations is worth doing now.
        System.GC.Collect(System.GC.MaxGeneration, System.GCCollectionMode.Optimized);

        long memoryAfterClean = System.GC.GetTotalMemory(false);
        Debug.Log( Time.frameCount + "[" + (Time.time - startTime) + "]" + "CleanUnusedAssets : " + memoryBeforeClean + " - " + memoryAfterClean + " = " + (memoryBeforeClean - memoryAfterClean));

        mAssetIsCleaning = false;
    }
    #endregion

    #region device operations
    public static Vector3 GetWorldPos( Camera pCamera, Vector2 pScreenPos, float pZ )
    {
        Ray screenRay = pCamera.ScreenPointToRay(pScreenPos);
        // Solves origin.z + t * direction.z = pZ for t, giving the point where the ray meets the
        // plane z = pZ; e.g. origin z -10, direction z 0.5 and pZ 0 give t = 20.
        float distance = (pZ - screenRay.origin.z) / screenRay.direction.z;
        return screenRay.GetPoint(distance);
    }

    /// <summary>
    /// Returns the first collider hit within both the camera's culling mask and layerMask, or null
    /// if nothing is hit.
    /// </summary>
    public static GameObject PickObject( Camera pCamera, Vector2 pScreenPos, int layerMask = -5 )
    {
        Ray screenRay = pCamera.ScreenPointToRay(pScreenPos);
        RaycastHit hit;
        // The default -5 is every bit except bit 2 (~4), the value Unity uses for
        // Physics.DefaultRaycastLayers; ANDing with cullingMask also drops layers this camera does
        // not render.
        if (Physics.Raycast(screenRay, out hit, Mathf.Infinity, pCamera.cullingMask & layerMask))
        {
            return hit.collider.gameObject;
        }
        else
        {
            return null;
        }
    }

    public static Vector3 GetWorldPosFromViewport( Camera pCamera, Vector2 pViewportPos, float pZ )
    {
        Ray viewportRay = pCamera.ViewportPointToRay(pViewportPos);
        // Same plane intersection as GetWorldPos, but the point is in viewport units, where (0,0)
        // is bottom-left and (1,1) top-right.
        float distance = (pZ - viewportRay.origin.z) / viewportRay.direction.z;
        return viewportRay.GetPoint(distance);
    }

    public static GameObject PickObjectFromViewport( Camera pCamera, Vector2 pViewportPos, int layerMask = -5 )
    {
        Ray viewportRay = pCamera.ViewportPointToRay(pViewportPos);
        RaycastHit hit;
        // Viewport counterpart of PickObject, with the same mask rule.
        if (Physics.Raycast(viewportRay, out hit, Mathf.Infinity, pCamera.cullingMask & layerMask))
        {
            return hit.collider.gameObject;
        }
        else
        {
            return null;
        }
    }
    #endregion

    #region UI Texture operations
    public static IEnumerator EaseUITexture( UITexture pUiTexture, float pDuration, bool pEasingIn )
    {
        if (pUiTexture == null)
        {
            yield break;
        }

        // Fades the material alpha to 1 when easing in or to 0 when easing out; the color's RGB is
        // kept.
        float targetAlpha = pEasingIn ? 1f : 0f;
        Material material = pUiTexture.material;
        Color color = material.color;
        float time = 0f;
        // Each step lerps from the current alpha, not the start, so the fade slows near the end;
        // Mathf.Lerp clamps t to 1, so once time reaches pDuration the alpha equals the target
        // exactly and the loop stops. E.g. pDuration 1 and 0.5 s frames: 0 goes to 0.5, then to 1.
        while (color.a != targetAlpha)
        {
            yield return new WaitForEndOfFrame();
            time += Time.deltaTime;
            color.a = Mathf.Lerp(color.a, targetAlpha, time / pDuration);
            material.color = color;
        }
        color.a = targetAlpha;
        material.color = color;
    }

    public static void NormalizeUITextureUVRect( UITexture pUiTexture, bool pUseParentScale = false )
    {
        // Uses the widget's world scale so a stretched parent counts toward the on-screen shape;
        // pUseParentScale instead multiplies the parent's world scale by this widget's local
        // scale.
        Vector3 scale = pUiTexture.transform.lossyScale;
        if (pUseParentScale && pUiTexture.transform.parent != null)
        {
            scale = Vector3.Scale(pUiTexture.transform.parent.lossyScale, pUiTexture.transform.localScale);
        }

        Texture texture = pUiTexture.mainTexture;
        // Aspect ratios of the widget as drawn and of the texture; the uvRect crop below shows the
        // centered part of the texture whose ratio matches the widget, so it fills the widget
        // without stretching.
        float widgetRatio = Mathf.Abs(scale.x * pUiTexture.width / (scale.y * pUiTexture.height));
        float textureRatio = (float)texture.width / texture.height;
        if (widgetRatio > textureRatio)
        {
            // Widget wider than the texture: keep the full width and show a centered band of the
            // height. E.g. widget ratio 2 and texture ratio 1 give height 0.5 and rect (0, 0.25,
            // 1, 0.5).
            float height = textureRatio / widgetRatio;
            pUiTexture.uvRect = new Rect(0f, (1f - height) / 2f, 1f, height);
        }
        else
        {
            // Widget narrower or equal: keep the full height and crop the sides; equal ratios give
            // width 1, the whole texture.
            float width = widgetRatio / textureRatio;
            pUiTexture.uvRect = new Rect((1f - width) / 2f, 0f, width, 1f);
        }
    }
    #endregion

    #region GameObject operations
    public static GameObject AddChild( GameObject pParent, string pName = null, GameObject pPrefab = null )
    {
        // Without a prefab an empty GameObject is made; an instantiated prefab keeps its own
        // transform values, which are reset below only when there is a parent.
        GameObject go = pPrefab == null ? new GameObject() : UnityEngine.Object.Instantiate(pPrefab) as GameObject;
        if (!string.IsNullOrEmpty(pName))
        {
            go.name = pName;
        }

        if (pParent != null)
        {
            Transform trans = go.transform;
            // Setting parent keeps the world pose, so the local transform is reset afterwards to
            // sit exactly on the parent; the layer is copied so cameras and raycasts filtering by
            // layer treat the child like its parent.
            trans.parent = pParent.transform;
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            trans.localScale = Vector3.one;
            go.layer = pParent.layer;
        }
        return go;
    }

    public static GameObject AddChild( GameObject pParent, GameObject pPrefab )
    {
        return AddChild(pParent, null, pPrefab);
    }

    public static T FindInParents<T>( GameObject pGo ) where T : Component
    {
        if (pGo == null)
        {
            return null;
        }

        // Checks the object itself first, then walks up one parent at a time until a T is found or
        // the root is passed; returns null when no ancestor has one.
        T comp = pGo.GetComponent<T>();
        if (comp == null)
        {
            Transform trans = pGo.transform.parent;
            while (trans != null && comp == null)
            {
                comp = trans.gameObject.GetComponent<T>();
                trans = trans.parent;
            }
        }
        return comp;
    }

    public static void AdjustTransformToFillCameraViewArea( Transform pTrans, Camera pCamera, float pDistance, float pFillRatio )
    {
        // Places the transform at the screen center, pDistance in front of the camera, facing the
        // same way as the camera.
        pTrans.position = pCamera.ScreenToWorldPoint(new Vector3(pCamera.pixelWidth / 2f, pCamera.pixelHeight / 2f, pDistance));
        pTrans.rotation = pCamera.transform.rotation;

        float distance = Vector3.Distance(pTrans.position, pCamera.transform.position);
        Vector3 scale = Vector3.one;
        // Visible height at distance d is 2 * d * tan(fov / 2), fieldOfView being the vertical
        // angle in degrees, and PI * fov / 360 is that half angle in radians. E.g. fov 60, d 10
        // and pFillRatio 1 give about 11.55; the width follows the pixel aspect ratio. These sizes
        // fill the view for a mesh one unit across.
        scale.y = Mathf.Tan(Mathf.PI * pCamera.fieldOfView / 360f) * distance * 2f * pFillRatio;
        scale.x = scale.y * pCamera.pixelWidth / pCamera.pixelHeight;
        pTrans.localScale = scale;
    }
    #endregion

    #region Math operations
    public static float WrapAngle( float pAngle )
    {
        // Brings the angle into [-180, 180] by whole turns; both ends stay as given. E.g. 370
        // becomes 10 and -190 becomes 170.
        while (pAngle > 180f)
        {
            pAngle -= 360f;
        }
        while (pAngle < -180f)
        {
            pAngle += 360f;
        }
        return pAngle;
    }

    public static bool IsSameSign( float pF1, float pF2 )
    {
        // Zero counts as its own sign: two zeros match, but 0 and 5 do not.
        return (pF1 < 0f && pF2 < 0f) || (pF1 > 0f && pF2 > 0f) || (pF1 == 0f && pF2 == 0f);
    }
    #endregion
}
