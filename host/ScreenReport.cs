// Part of the host example (Unity is not available here): what the screen shows, as text — the
// scene, the clickable widgets of the UI with their sprite, label text and lock, selection and new
// marks, the other labels, the screen mask, the background, and what the bride and her pet wear;
// in a wedding level, the stage: where the bride and the camera are, each role's clip and models.
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class ScreenReport
{
    /// <summary>
    /// Builds the report in a fixed order: scene ids, level, UI tree, gesture icons, app shelf,
    /// sound, background, bride, pet and stage. Each part is written only when its tagged object is
    /// found, so the result can be an empty string.
    /// </summary>
    public static string Describe()
    {
        StringBuilder tText = new StringBuilder();
        // One "scene:" line for each scene manager that exists, so two lines appear while two
        // managers exist at once.
        foreach (GameSceneManagerBase tManager in UnityEngine.Object.FindObjectsOfType(typeof(GameSceneManagerBase)))
        {
            tText.AppendLine("scene: " + tManager.SceneId);
        }
        // The first scene, "Main", is not named; only another loaded level, such as a wedding
        // level, gets a line.
        if (!string.IsNullOrEmpty(Application.loadedLevelName) && Application.loadedLevelName != "Main")
        {
            tText.AppendLine("level: " + Application.loadedLevelName);
        }

        GameObject tUiRoot = GameObject.FindWithTag("Screen_Root");
        if (tUiRoot != null) DescribeUI(tUiRoot.transform, tText);
        DescribeGestureIcons(tText);
        GameObject tShelf = GameObject.FindWithTag("MoreApps_AppShelf");
        // Local y rounded to a whole number, measured from the bottom anchor that FirstScene sets;
        // the shelf starts there at -100.
        if (tShelf != null) tText.AppendLine("app shelf: y " + tShelf.transform.localPosition.y.ToString("0"));
        // Called even when the UI root is missing: the music line can still be written, and only
        // the click-sound count needs the root.
        DescribeSound(tUiRoot, tText);

        GameObject tBackground = GameObject.FindWithTag("Scene_Background_Root");
        if (tBackground != null)
        {
            foreach (UITexture tTexture in tBackground.GetComponentsInChildren<UITexture>())
            {
                // only a background that is on the screen, not one waiting beside it
                float tHalfWidth = tTexture.width * Mathf.Abs(tTexture.transform.localScale.x) / 2f;
                // Example: a texture 100 wide with x scale 2 has a half width of 100, so it is
                // listed while its local x is under 100.99; at x 150 it sits beside the screen and
                // is skipped.
                if (tTexture.mainTexture != null && Mathf.Abs(tTexture.transform.localPosition.x) < 0.99f + tHalfWidth)
                {
                    tText.AppendLine("background: " + tTexture.mainTexture.name);
                }
            }
        }

        GameObject tPlayer = GameObject.FindWithTag("Player");
        // A rig that is hidden in the hierarchy gives no character or pet line.
        if (tPlayer != null && tPlayer.activeInHierarchy) DescribeCharacter(tPlayer, tText);
        GameObject tPet = GameObject.FindWithTag("Player_Pet");
        if (tPet != null && tPet.activeInHierarchy) tText.AppendLine("pet: " + Worn(tPet));
        // The Environment tag is the one GameHost.WeddingLevel gives its root object.
        if (GameObject.FindWithTag("Environment") != null) DescribeStage(tText);
        return tText.ToString();
    }

    /// <summary>
    /// What the bride wears and her skin, how the view is turned, moved and zoomed, the photo
    /// group's roles, and the suit effect and sparkles.
    /// </summary>
    private static void DescribeCharacter(GameObject pPlayer, StringBuilder pText)
    {
        pText.AppendLine("character: " + Worn(pPlayer));
        // Skins come from the material's "_SkinTex" texture, apart from the main texture that Worn
        // reports; renderers with no material or no such texture are left out.
        List<string> tSkins = new List<string>();
        foreach (SkinnedMeshRenderer tRenderer in pPlayer.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            Texture tSkin = tRenderer.sharedMaterial != null ? tRenderer.sharedMaterial.GetTexture("_SkinTex") : null;
            if (tSkin != null) tSkins.Add(tRenderer.name + " " + tSkin.name);
        }
        Transform tContent = GameObject.FindWithTag("Scene_Content_Root").transform;
        // The turn is the bride's world yaw in whole degrees; the content root's world position
        // has two decimals, and only its x scale is printed.
        pText.AppendLine("skin: " + (tSkins.Count > 0 ? string.Join(", ", tSkins.ToArray()) : "none")
            + "; view: turn " + pPlayer.transform.eulerAngles.y.ToString("0")
            + ", content at " + tContent.position.x.ToString("0.00") + " " + tContent.position.y.ToString("0.00")
            + " scale " + tContent.localScale.x.ToString("0.00"));
        // When the bride's parent is named "multi_root", every active child of that parent, the
        // bride included, gets a role line with world position, lossy x scale and yaw.
        if (pPlayer.transform.parent.name == "multi_root")
        {
            foreach (Transform tRole in pPlayer.transform.parent)
            {
                // activeSelf is enough here, because Describe calls this only when the bride is
                // active in the hierarchy, so the shared parent is active too.
                if (!tRole.gameObject.activeSelf) continue;
                pText.AppendLine("role " + tRole.name + " at " + tRole.position.x.ToString("0.00") + " " + tRole.position.y.ToString("0.00")
                    + " scale " + tRole.lossyScale.x.ToString("0.00") + " turn " + tRole.eulerAngles.y.ToString("0"));
            }
        }
        GameObject tSuit = GameObject.FindWithTag("Scene_Character_ParticleEffect");
        if (tSuit != null)
        {
            // The sparkle count is the number of TallenorSkinnedMeshParticleEffect components on
            // the bride's active objects.
            pText.AppendLine("effects: suit " + (tSuit.particleSystem.isPlaying ? "on" : "off")
                + ", sparkles " + pPlayer.GetComponentsInChildren<TallenorSkinnedMeshParticleEffect>().Length);
        }
    }

    /// <summary>A wedding level: where the bride and the camera are, what each role plays and wears, the effects.</summary>
    private static void DescribeStage(StringBuilder pText)
    {
        GameObject tCharacterRoot = GameObject.FindWithTag("Scene_Character_Root");
        GameObject tContent = GameObject.FindWithTag("Scene_Content_Root");
        // With no character root, content root or main camera, the stage part writes nothing at
        // all.
        if (tCharacterRoot == null || tContent == null || Camera.main == null) return;
        Vector3 tBride = tCharacterRoot.transform.position, tCamera = Camera.main.transform.position;
        // The distance is the straight line between the character root and the camera, to one
        // decimal.
        pText.AppendLine("stage: bride at " + tBride + ", camera at " + tCamera + ", " + Vector3.Distance(tBride, tCamera).ToString("0.0") + " away");
        foreach (Animation tAnimation in tContent.GetComponentsInChildren<Animation>())
        {
            List<string> tClips = new List<string>();
            // Enumerating an Animation yields one AnimationState per clip; enabled states are the
            // ones being played, so during a crossfade two clips can be listed.
            foreach (AnimationState tState in tAnimation)
            {
                if (tState.enabled) tClips.Add(tState.name);
            }
            // The bride's own clothes are already on the character line, so only other roles get
            // "wears".
            string tWorn = tAnimation.CompareTag("Player") ? string.Empty : ", wears " + Worn(tAnimation.gameObject);
            // The "(Clone)" suffix Unity gives instantiated objects is dropped so the role's
            // prefab name shows.
            pText.AppendLine("stage role " + tAnimation.name.Replace("(Clone)", string.Empty) + " plays " + (tClips.Count > 0 ? string.Join(" ", tClips.ToArray()) : "nothing") + tWorn);
        }
        // Searches the whole scene, not just the content root, so the suit effect and any other
        // playing system are listed.
        foreach (ParticleSystem tParticles in UnityEngine.Object.FindObjectsOfType(typeof(ParticleSystem)))
        {
            if (tParticles.isPlaying) pText.AppendLine("stage effect " + tParticles.name.Replace("(Clone)", string.Empty));
        }
    }

    /// <summary>The gestures the scene prompts the player to try (icons not used yet).</summary>
    private static void DescribeGestureIcons(StringBuilder pText)
    {
        GameObject tPanel = GameObject.FindWithTag("UIPanel_GestureIcon");
        if (tPanel == null) return;
        GameGesturePanel tGestures = tPanel.GetComponent<GameGesturePanel>();
        List<string> tShown = new List<string>();
        // Bounded by the shorter array so a panel whose two arrays differ in length is still read;
        // FirstScene gives both five entries.
        for (int i = 0; i < tGestures.gestureTypes.Length && i < tGestures.gestureIconTranses.Length; ++i)
        {
            // An icon counts only when it is active in the hierarchy, so an inactive panel shows
            // none.
            if (tGestures.gestureIconTranses[i].gameObject.activeInHierarchy) tShown.Add(tGestures.gestureTypes[i].ToString());
        }
        if (tShown.Count > 0) pText.AppendLine("gesture icons: " + string.Join(", ", tShown.ToArray()));
    }

    /// <summary>The background music and whether the buttons' click sounds are on.</summary>
    private static void DescribeSound(GameObject pUiRoot, StringBuilder pText)
    {
        GameMainController tController = GameMainController.SharedController;
        // The music is the AudioSource on the game controller's own object, which FirstScene adds
        // beside GameMainController.
        if (tController != null && tController.audio != null)
        {
            AudioSource tMusic = tController.audio;
            pText.AppendLine("music: " + (tMusic.clip != null ? tMusic.clip.name : "none") + (tMusic.isPlaying ? " playing" : " stopped"));
        }
        if (pUiRoot == null) return;
        int tOn = 0, tAll = 0;
        // Inactive widgets are included, so the total covers hidden buttons too; "on" counts
        // enabled components.
        foreach (UIPlaySound tSound in pUiRoot.GetComponentsInChildren<UIPlaySound>(true))
        {
            ++tAll;
            if (tSound.enabled) ++tOn;
        }
        if (tAll > 0) pText.AppendLine("click sounds: " + tOn + " of " + tAll + " on");
    }

    private static void DescribeUI(Transform pTrans, StringBuilder pText)
    {
        GameObject tGo = pTrans.gameObject;
        // An inactive object skips its whole subtree. A dress panel is judged off screen by its x
        // in the UI root's space, where one unit is one pixel: with a screen 1280 wide, a panel at
        // x 700 is skipped.
        if (!tGo.activeInHierarchy) return;
        // a panel that has slid off the screen
        if (tGo.GetComponent<UIDressPanel>() != null && Mathf.Abs(pTrans.root.InverseTransformPoint(pTrans.position).x) > Screen.width / 2f) return;
        Collider tCollider = tGo.GetComponent<Collider>();
        TallenorUIScreenMask tMask = tGo.GetComponent<TallenorUIScreenMask>();
        // The mask is reported only above alpha 0.01, and its children are still walked.
        if (tMask != null)
        {
            if (tMask.MaskColor.a > 0.01f)
            {
                pText.AppendLine("mask: alpha " + tMask.MaskColor.a.ToString("0.00") + (tMask.ColliderEnabled ? " (blocks touches)" : string.Empty));
            }
        }
        else if (tCollider != null && tCollider.enabled)
        {
            // A clickable widget becomes one button line, and its children are not visited,
            // because Looks and Marks have already read them.
            pText.AppendLine("button " + tGo.name + Looks(tGo) + Marks(tGo));
            return;
        }
        else
        {
            // A widget that can't be clicked may give both a label line and a picture line before
            // its children are walked.
            UILabel tLabel = tGo.GetComponent<UILabel>();
            if (tLabel != null && !string.IsNullOrEmpty(tLabel.text)) pText.AppendLine("label " + tGo.name + " \"" + tLabel.text + "\"");
            UITexture tTexture = tGo.GetComponent<UITexture>();
            if (tTexture != null && tTexture.mainTexture != null) pText.AppendLine("picture " + tGo.name + " " + tTexture.mainTexture.name);
        }
        foreach (Transform tChild in pTrans)
        {
            DescribeUI(tChild, pText);
        }
    }

    /// <summary>The sprite and the label texts that make up a button.</summary>
    private static string Looks(GameObject pGo)
    {
        string tLooks = string.Empty;
        // The widget's own sprite wins; otherwise the first sprite found among its children is
        // used.
        UISprite tSprite = pGo.GetComponent<UISprite>() ?? pGo.GetComponentInChildren<UISprite>();
        if (tSprite != null && !string.IsNullOrEmpty(tSprite.spriteName)) tLooks += " sprite=" + tSprite.spriteName;
        // Labels with text from the widget and its active children are all appended, each in
        // quotes.
        foreach (UILabel tLabel in pGo.GetComponentsInChildren<UILabel>())
        {
            if (!string.IsNullOrEmpty(tLabel.text)) tLooks += " \"" + tLabel.text + "\"";
        }
        return tLooks;
    }

    /// <summary>Lock, on/off and selection states: the widgets' own flags and their marker children.</summary>
    private static string Marks(GameObject pGo)
    {
        List<string> tMarks = new List<string>();
        // Each script is asked, by reflection, for public bool properties named IsLocked and IsOn.
        foreach (Component tComponent in pGo.GetComponents<MonoBehaviour>())
        {
            AddFlag(tComponent, "IsLocked", "locked", null, tMarks);
            AddFlag(tComponent, "IsOn", "on", "off", tMarks);
        }
        // Active marker children are matched by a lower-cased substring of their name: a child
        // "Lock_Icon" adds "locked" unless a flag already did.
        foreach (Transform tChild in pGo.transform)
        {
            if (!tChild.gameObject.activeSelf) continue;
            string tName = tChild.name.ToLower();
            if (tName.Contains("lock") && !tMarks.Contains("locked")) tMarks.Add("locked");
            if (tName.Contains("select")) tMarks.Add("selected");
            if (tName.Contains("new")) tMarks.Add("new");
        }
        // For example " [locked, selected]", or an empty string when there is no mark.
        return tMarks.Count == 0 ? string.Empty : " [" + string.Join(", ", tMarks.ToArray()) + "]";
    }

    private static void AddFlag(Component pComponent, string pProperty, string pTrue, string pFalse, List<string> pMarks)
    {
        PropertyInfo tProperty = pComponent.GetType().GetProperty(pProperty, BindingFlags.Instance | BindingFlags.Public);
        // Properties that are missing, not bool, or not readable add nothing.
        if (tProperty == null || tProperty.PropertyType != typeof(bool) || !tProperty.CanRead) return;
        // A null pFalse means a false flag adds no mark: IsLocked false gives nothing, while IsOn
        // false gives "off".
        string tMark = (bool)tProperty.GetValue(pComponent, null) ? pTrue : pFalse;
        // Two scripts with the same flag add its mark only once.
        if (tMark != null && !pMarks.Contains(tMark)) pMarks.Add(tMark);
    }

    /// <summary>The models on a rig: each skinned mesh, with its material's main texture.</summary>
    private static string Worn(GameObject pRig)
    {
        List<string> tItems = new List<string>();
        foreach (SkinnedMeshRenderer tRenderer in pRig.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            Texture tTexture = tRenderer.sharedMaterial != null ? tRenderer.sharedMaterial.mainTexture : null;
            // A renderer is listed even without a texture; its main texture, when there is one, is
            // shown in parentheses.
            tItems.Add(tRenderer.name + (tTexture != null ? " (" + tTexture.name + ")" : string.Empty));
        }
        // A rig with no skinned meshes reads "nothing".
        return tItems.Count == 0 ? "nothing" : string.Join(", ", tItems.ToArray());
    }
}
