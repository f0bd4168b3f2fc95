// The example's stand-in for the game's first Unity scene (Unity is not available here): only the
// objects, tags and components that the game's code looks up when it starts (GameMainController's
// InitGlobalRefences, the dress controller, the character and pet rigs, the screen mask, the
// gesture panel, the app shelf, the cameras), built by code.
using UnityEngine;

public static class FirstScene
{
    /// <summary>The layer the UI camera sees; the widgets of the prefabs are on it.</summary>
    public const int UILayer = 8;

    /// <summary>Every clip the bride's Animation plays (GameData's role animation names).</summary>
    private static readonly string[] sBrideClips =
    {
        "daiji", "daiji_01", "daiji_010", "daiji_011", "daiji_012", "daiji_013", "daiji_014", "daiji_015",
        "daiji_016", "daiji_017", "daiji_018", "daiji01", "daiji010", "daiji011", "zoulu_daiji", "zoulu",
        "shuangrenpaizhao01", "shuangrenpaizhao010", "shuangrenpaizhao011", "shuangrenpaizhao012",
        "shuangrenpaizhao02", "shuangrenpaizhao020",
        "hunliqian", "hunliqian0", "hunliqian1", "hunliqian2", "hunliqian3", "hunliqian4", "hunliqian5",
        "shuangrenzoulu", "shuangrenzoulu0", "shuangrenzoulu1", "shuangrenzoulu2", "hunlihou", "hunlihou0",
        "hunlihou1", "hunlihou2", "hunlihou3_0", "hunlihou3", "hunlihou4", "hunlihou5", "hunlihou6",
    };

    private static readonly string[] sPetClips = { "zoulu0", "zoulu", "huanzhuang" };

    public static void Build()
    {
        BuildUI();
        BuildSceneRoot();
        BuildControllers();
    }

    private static GameObject Child(GameObject pParent, string pName, string pTag = null)
    {
        GameObject tGo = new GameObject(pName);
        if (pParent != null)
        {
            tGo.transform.parent = pParent.transform;
            tGo.transform.localPosition = Vector3.zero;
            tGo.transform.localRotation = Quaternion.identity;
            tGo.transform.localScale = Vector3.one;
            tGo.layer = pParent.layer;
        }
        if (pTag != null) tGo.tag = pTag;
        return tGo;
    }

    /// <summary>
    /// NGUI's UI root, the screen root: scaled so that one unit is one screen pixel, seen by an
    /// orthographic UI camera with a UICamera. The screen mask, the scene UIs, the gesture icons
    /// and the app shelf live under it.
    /// </summary>
    private static void BuildUI()
    {
        GameObject tRoot = Child(null, "UI Root", "Screen_Root");
        tRoot.layer = UILayer;
        tRoot.transform.localScale = Vector3.one * (2f / Screen.height);

        GameObject tCameraObj = Child(tRoot, "UI Camera");
        tCameraObj.transform.localPosition = new Vector3(0f, 0f, -1000f);
        Camera tCamera = tCameraObj.AddComponent<Camera>();
        tCamera.orthographic = true;
        tCamera.orthographicSize = 1f;
        tCamera.nearClipPlane = -10f;
        tCamera.farClipPlane = 10f;
        tCamera.depth = 1f;
        tCamera.cullingMask = 1 << UILayer;
        tCameraObj.AddComponent<UICamera>();

        GameObject tMask = Child(tRoot, "Screen Mask");
        UITexture tMaskTexture = tMask.AddComponent<UITexture>();
        tMaskTexture.width = Screen.width;
        tMaskTexture.height = Screen.height;
        tMaskTexture.depth = 0;
        BoxCollider tMaskCollider = tMask.AddComponent<BoxCollider>();
        tMaskCollider.size = new Vector3(Screen.width, Screen.height, 1f);
        tMaskCollider.enabled = false;
        TallenorUIScreenMask tScreenMask = tMask.AddComponent<TallenorUIScreenMask>();
        tScreenMask.fadeCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

        Child(tRoot, "UI", "UI_Root");

        GameObject tGestures = Child(tRoot, "Gesture Icons", "UIPanel_GestureIcon");
        tGestures.transform.localPosition = new Vector3(-300f, -330f, 0f);
        GameGesturePanel tGesturePanel = tGestures.AddComponent<GameGesturePanel>();
        TallenorGestureType[] tTypes =
        {
            TallenorGestureType.Tap, TallenorGestureType.Drag, TallenorGestureType.Pinch,
            TallenorGestureType.Swipe, TallenorGestureType.TwoFingerDrag,
        };
        tGesturePanel.gestureTypes = tTypes;
        tGesturePanel.gestureIconTranses = new Transform[tTypes.Length];
        for (int i = 0; i < tTypes.Length; ++i)
        {
            GameObject tIcon = Child(tGestures, "gesture_" + tTypes[i]);
            tIcon.AddComponent<UISprite>().spriteName = "gesture_" + tTypes[i].ToString().ToLower();
            tGesturePanel.gestureIconTranses[i] = tIcon.transform;
        }

        // The shelf's shown and hidden places (local y 50 and -100) are measured from the bottom edge.
        GameObject tBottom = Child(tRoot, "Bottom Anchor");
        tBottom.transform.localPosition = new Vector3(0f, -Screen.height / 2f, 0f);
        GameObject tShelf = Child(tBottom, "More Apps", "MoreApps_AppShelf");
        tShelf.transform.localPosition = new Vector3(-62f, -100f, 0f);
        GameObject tShelfButton = Child(tShelf, "Texture_MoreApp");
        UITexture tShelfTexture = tShelfButton.AddComponent<UITexture>();
        tShelfTexture.width = 100;
        tShelfTexture.height = 100;
        tShelfTexture.depth = 10;
        tShelfButton.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
    }

    /// <summary>
    /// The 3D side: the main camera, the content root with the character root (the bride's rig
    /// and her pet), the background root (inside it, as the dress scene's pan and zoom, whose
    /// limits are the background's edges, need), and the suit effect.
    /// </summary>
    private static void BuildSceneRoot()
    {
        GameObject tRoot = Child(null, "Scene Root", "Scene_Root");

        GameObject tCameraObj = Child(tRoot, "Main Camera", "MainCamera");
        tCameraObj.transform.localPosition = new Vector3(0f, 1f, -10f);
        Camera tCamera = tCameraObj.AddComponent<Camera>();
        tCamera.fieldOfView = 30f;
        tCamera.nearClipPlane = 0.3f;
        tCamera.farClipPlane = 1000f;
        tCamera.cullingMask = ~(1 << UILayer);

        GameObject tContent = Child(tRoot, "Scene Content Root", "Scene_Content_Root");
        GameObject tCharacterRoot = Child(tContent, "Scene Character Root", "Scene_Character_Root");
        CapsuleCollider tCapsule = tCharacterRoot.AddComponent<CapsuleCollider>();
        tCapsule.center = new Vector3(0f, 1f, 0f);
        tCapsule.radius = 0.5f;
        tCapsule.height = 2f;
        tCharacterRoot.AddComponent<WindowAutoYaw>().enabled = false;

        GameObject tPlayer = Child(tCharacterRoot, "Player", "Player");
        AddClips(tPlayer.AddComponent<Animation>(), sBrideClips);
        tPlayer.AddComponent<AudioSource>();
        GameObject tDoll = Child(tPlayer, "doll");
        GameObject tSpine = Child(tDoll, "doll Spine");
        Child(tSpine, "doll Head");
        Child(tSpine, "doll L Hand");
        GameObject tRightHand = Child(tSpine, "doll R Hand");
        Child(tRightHand, "doll R Finger11");

        GameObject tPet = Child(tCharacterRoot, "Pet", "Player_Pet");
        tPet.AddComponent<GameRolePetFollow>();
        AddClips(tPet.AddComponent<Animation>(), sPetClips);
        Child(tPet, "tianshi Bone");

        GameObject tBackground = Child(tContent, "Scene Background Root", "Scene_Background_Root");
        BoxCollider tBackgroundCollider = tBackground.AddComponent<BoxCollider>();
        tBackgroundCollider.size = new Vector3(1f, 1f, 0.01f);
        tBackgroundCollider.enabled = false;

        GameObject tSuitEffect = Child(tContent, "Suit Effect", "Scene_Character_ParticleEffect");
        ParticleSystem tParticles = tSuitEffect.AddComponent<ParticleSystem>();
        tParticles.playOnAwake = false;
    }

    private static void AddClips(Animation pAnimation, string[] pNames)
    {
        foreach (string tName in pNames)
        {
            AnimationClip tClip = new AnimationClip();
            tClip.name = tName;
            tClip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", AnimationCurve.Linear(0f, 0f, 2f, 0f));
            pAnimation.AddClip(tClip, tName);
        }
    }

    /// <summary>
    /// The game controller (a root, with its music source and the FingerGestures object below it)
    /// and the dress controller with its shadow and light-effect prefabs.
    /// </summary>
    private static void BuildControllers()
    {
        GameObject tDress = Child(null, "Dress Controller");
        TallenorDressController tDressController = tDress.AddComponent<TallenorDressController>();
        tDressController.CharacterShadowObjectPrefab = Resources.Load("character_shadow") as GameObject;
        tDressController.DressLightEffectObjectPrefab = Resources.Load("dress_light_effect") as GameObject;

        GameObject tMain = Child(null, "Game Main Controller");
        tMain.AddComponent<AudioSource>();
        tMain.AddComponent<GameMainController>();
        Child(tMain, "FingerGestures").AddComponent<FingerGestures>();
    }
}
