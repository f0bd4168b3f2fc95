/*
 * Drives a GameSession through scripted commands such as clicks, waits, taps, drags, pinches, back
 * and pause, then checks the text that Screen or Run returns for scenes, buttons, stage roles,
 * camera, music and effects. The helpers chain together. EnterSelect reaches the groom panel, and
 * EnterChurchUntilRings adds the groom and venue clicks and a 39-second wait.
 * EnterChurchUntilFreeWalk then clicks Common_Next and waits ten more, and
 * FreeWalkInFurnishedChurch first runs FurnishChurch in the host's domain. FurnishChurch has to be
 * called back before the church is entered, because it registers the church level's builder, which
 * uses Path and Interaction. Each test owns its session in a using block and ends with
 * AssertNoErrors.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The wedding's jobs: choosing the groom and the venue, the ceremony with its rings, replay, shoot
/// and back, free walk with its camera, and the interactions a level holds.
/// </summary>
public class WeddingTest
{
    /// <summary>
    /// On screen an unlocked entry shows as "_button" and a locked one as "button", so these two
    /// strings only reach the unlocked groom 01 and the church. Clicking a locked entry opens the
    /// store instead.
    /// </summary>
    private const string Groom01 = "click _button [bridegroom] - bridegroom_01";
    private const string Church = "click _button [scene] - church";
    // from the start of the wedding: the ring panel opens after the clips before the rings
    private const string UntilRings = "wait 39";
    // after Common_Next: the clips after the rings, the celebration and the fade to free walk
    private const string UntilFreeWalk = "wait 10";

    /// <summary>
    /// From the main menu into the dressing room, whose daily present gives a fresh game its
    /// invitation, and on to the groom panel.
    /// </summary>
    private static string EnterSelect(GameSession pGame)
    {
        // Waits three seconds after Main_Start before clicking Dress_Wedding. It returns the
        // screen text so callers can assert on the groom panel directly.
        pGame.Run("click Main_Start", "wait 3", "click Dress_Wedding");
        return pGame.Screen();
    }

    /// <summary>Groom 01 in the church, up to the ring panel.</summary>
    private static void EnterChurchUntilRings(GameSession pGame)
    {
        // Only the navigation is wanted here, so EnterSelect's returned screen text is dropped.
        EnterSelect(pGame);
        // The wait counts from the church click, where the ceremony starts. After it the ring
        // panel is open, which the ring test expects with no further steps.
        pGame.Run(Groom01, Church, UntilRings);
    }

    private static void EnterChurchUntilFreeWalk(GameSession pGame)
    {
        EnterChurchUntilRings(pGame);
        // Common_Next is the ring panel's button, so this step is only valid after
        // EnterChurchUntilRings. Its ten seconds match the two five-second waits the ceremony test
        // uses to reach free walk.
        pGame.Run("click Common_Next", UntilFreeWalk);
    }

    /// <summary>A game in free walk after the ceremony, in the church that FurnishChurch furnishes.</summary>
    private static GameSession FreeWalkInFurnishedChurch()
    {
        // No using block here: the caller owns the session and disposes of it through its own
        // using.
        GameSession tGame = new GameSession();
        // FurnishChurch runs through the host's domain, where the game runs, so its level
        // registration is made there. It must happen before the church loads.
        tGame.Host.Domain.DoCallBack(FurnishChurch);
        EnterChurchUntilFreeWalk(tGame);
        return tGame;
    }

    [Fact]
    public void TheGroomPanelLeadsToTheVenuePanelAndBackStepsToItThenToTheDressingRoom()
    {
        using (GameSession tGame = new GameSession())
        {
            // A fresh game lists grooms 01 to 03 only, with 02 and 03 locked. Nothing is chosen
            // yet, so 01 is [off], and neither venue buttons nor a character line appear.
            string tGrooms = EnterSelect(tGame);
            Assert.Contains("scene: Wedding_Select", tGrooms);
            Assert.Contains("background: select_bg", tGrooms);
            Assert.Contains("button _button [bridegroom] - bridegroom_01 sprite=bridegroom_01 [off]", tGrooms);
            Assert.Contains("button button [bridegroom] - bridegroom_02 sprite=bridegroom_02 [locked, off]", tGrooms);
            Assert.Contains("button button [bridegroom] - bridegroom_03 sprite=bridegroom_03 [locked, off]", tGrooms);
            Assert.DoesNotContain("bridegroom_04", tGrooms);
            Assert.DoesNotContain("[scene]", tGrooms);
            Assert.DoesNotContain("character:", tGrooms);

            tGame.Run(Groom01);
            string tVenues = tGame.Screen();
            Assert.Contains("button _button [scene] - church sprite=scene_01", tVenues);
            Assert.Contains("button button [scene] - outdoor sprite=scene_02 [locked]", tVenues);
            Assert.DoesNotContain("[bridegroom]", tVenues);

            // Back on the venue panel returns to the groom panel, where groom 01 now shows its _s
            // sprite and [on]. The back key then leaves the select screens for the dressing room.
            tGame.Run("click Common_Back");
            Assert.Contains("bridegroom_01 sprite=bridegroom_01_s [on]", tGame.Screen());
            tGame.Run("back");
            Assert.Contains("scene: Dress", tGame.Screen());
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void ALockedGroomOrVenueLeadsToTheStoreWhereBuyingUnlocksThemForTheWedding()
    {
        using (GameSession tGame = new GameSession())
        {
            // The purchase made in the store below depends on billing answering as paid.
            tGame.Host.SetBillingAnswersPaid(true);
            EnterSelect(tGame);
            // A locked groom's button leads to the store instead of choosing the groom. The same
            // happens below for the locked outdoor venue.
            tGame.Run("click button [bridegroom] - bridegroom_02");
            Assert.Contains("scene: Store", tGame.Screen());

            // Back from the store lands on the groom panel, so groom 01 has to be chosen again to
            // reach the venue panel.
            tGame.Run("click Common_Back", Groom01, "click button [scene] - outdoor");
            Assert.Contains("scene: Store", tGame.Screen());

            // Unlock all, at the top of the store
            tGame.Run("tap 512 534", "answer txt_prompt_button_ok", "click Common_Back");
            // After the purchase, groom 02 appears as an unlocked "_button" that is [off], no
            // longer [locked, off].
            Assert.Contains("button _button [bridegroom] - bridegroom_02 sprite=bridegroom_02 [off]", tGame.Screen());
            // With both entries unlocked, the outdoor venue loads the Outdoor level, and the groom
            // role wears groom 02's body.
            tGame.Run("click _button [bridegroom] - bridegroom_02", "click _button [scene] - outdoor");
            string tOutdoor = tGame.Screen();
            Assert.Contains("scene: Wedding_Outdoor", tOutdoor);
            Assert.Contains("level: Outdoor", tOutdoor);
            Assert.Contains("stage role wedding_role_bridegroom plays hunliqian, wears xinlang02_body", tOutdoor);
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void TheCeremonyPlaysClipByClipWithTheRingPanelBetweenThenFreeWalkSpendingOneInvitation()
    {
        using (GameSession tGame = new GameSession())
        {
            // The furnished church supplies the first clip's camera paths, which the camera checks
            // below depend on.
            tGame.Host.Domain.DoCallBack(FurnishChurch);
            EnterSelect(tGame);
            tGame.Run(Groom01, Church);
            string tStart = tGame.Screen();
            Assert.Contains("scene: Wedding_Church", tStart);
            Assert.Contains("level: Church", tStart);
            Assert.Contains("music: 5.2 playing", tStart);
            Assert.Contains("stage role Player plays hunliqian", tStart);
            Assert.Contains("stage role wedding_role_bridegroom plays hunliqian, wears xinlang01_body", tStart);
            // The bouquet's body number can be any single digit, so a pattern is matched instead
            // of a fixed text.
            Assert.Matches(@"stage role wedding_role_bouquet plays hunliqian, wears penghua0\d_body", tStart);
            Assert.Contains("stage role wedding_role_pastor plays hunli,", tStart);
            Assert.DoesNotContain("wedding_role_ring", tStart);
            Assert.DoesNotContain("Wedding_Replay", tStart);
            // the first clip's camera path of the level; the later clips have none there
            Assert.Matches(@"camera at \([0-9.]+, 5\.0, -20\.0\)", tStart);

            // After 20 seconds the camera has reached the motion path's last node, (10, 5, -20),
            // and the Player has moved on to the next clip.
            tGame.Run("wait 20");
            string tWalk = tGame.Screen();
            Assert.Contains("stage role Player plays shuangrenzoulu", tWalk);
            Assert.Contains("camera at (10.0, 5.0, -20.0)", tWalk);

            // Run with "screen" returns the screen text itself. At 41 seconds the ring panel is
            // open with ring_01 chosen, and both the Player and the ring role hold still.
            string tRings = tGame.Run("wait 21", "screen");
            Assert.Contains("button _button [ring] - ring_01 sprite=ring_01_s [on]", tRings);
            Assert.Contains("stage role Player plays nothing", tRings);
            Assert.Contains("stage role wedding_role_ring plays nothing, wears nvjiezi01_body", tRings);

            // After Next, five seconds are enough for the ring panel to close, the Player and
            // groom to share the next clip, and the celebration effect to show.
            tGame.Run("click Common_Next", "wait 5");
            string tAfter = tGame.Screen();
            Assert.DoesNotContain("[ring]", tAfter);
            Assert.Contains("stage role Player plays hunlihou6", tAfter);
            Assert.Contains("stage role wedding_role_bridegroom_ring plays hunlihou6", tAfter);
            Assert.Contains("stage effect particle_system_wedding_celebration_0", tAfter);

            tGame.Run("wait 5");
            string tFreeWalk = tGame.Screen();
            // Free walk swaps music 5.2 for 5.1 and clears the ceremony's effects. It also offers
            // the replay button, which the ceremony itself never shows.
            Assert.Contains("music: 5.1 playing", tFreeWalk);
            Assert.Contains("stage role Player plays zoulu_daiji", tFreeWalk);
            Assert.Contains("character: nvjiezi01_body, penghua0", tFreeWalk);
            Assert.Contains("stage role wedding_role_bridegroom plays daiji", tFreeWalk);
            Assert.DoesNotContain("stage effect", tFreeWalk);
            Assert.Contains("button Wedding_Replay", tFreeWalk);

            tGame.Run("click Common_Back");
            // The wedding button's counter drops to "0", which means the single invitation from
            // the daily present was spent.
            Assert.Contains("button Dress_Wedding sprite=dressup_btn_wedding \"0\"", tGame.Screen());
            tGame.AssertNoErrors();

            // sent to the background, the game saves the spent invitation
            tGame.Run("pause");
            // After a restart, the dressing room still shows "0", so the pause stored the spent
            // invitation rather than only holding it in memory.
            tGame.Restart();
            Assert.Contains("dressup_btn_wedding \"0\"", tGame.Run("click Main_Start", "wait 3", "screen"));
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void TheRingPanelSwapsToAnUnlockedRingRefusesALockedOneSilentlyAndNextGoesOn()
    {
        using (GameSession tGame = new GameSession())
        {
            // Runs in the unfurnished church, because the ring panel does not need the level's
            // paths or interactions.
            EnterChurchUntilRings(tGame);
            tGame.Run("click _button [ring] - ring_02");
            string tSwapped = tGame.Screen();
            Assert.Contains("ring_01 sprite=ring_01 [off]", tSwapped);
            Assert.Contains("ring_02 sprite=ring_02_s [on]", tSwapped);
            Assert.Contains("stage role wedding_role_ring plays nothing, wears nvjiezi02_body", tSwapped);

            // A click on a locked ring returns empty text, and the screen stays as it was: ring_02
            // is still chosen and still worn.
            Assert.Equal(string.Empty, tGame.Run("click button [ring] - ring_05"));
            string tRefused = tGame.Screen();
            Assert.Contains("ring_05 sprite=ring_05 [locked, off]", tRefused);
            Assert.Contains("ring_02 sprite=ring_02_s [on]", tRefused);
            Assert.Contains("wears nvjiezi02_body", tRefused);

            // Next removes the panel's Common_Next, and the ring role goes on wearing the ring
            // chosen last, here 02.
            tGame.Run("click Common_Next");
            string tNext = tGame.Screen();
            Assert.DoesNotContain("Common_Next", tNext);
            Assert.Contains("stage role wedding_role_ring plays hunlihou3, wears nvjiezi02_body", tNext);
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void ReplayPlaysTheCeremonyAgainWithoutSpendingAndTheBackKeyReturnsToTheDressingRoom()
    {
        using (GameSession tGame = new GameSession())
        {
            EnterChurchUntilFreeWalk(tGame);
            // Replay restarts the ceremony's music and first clip, with no pet line and no replay
            // button while it plays.
            tGame.Run("click Wedding_Replay", "wait 1");
            string tReplay = tGame.Screen();
            Assert.Contains("music: 5.2 playing", tReplay);
            Assert.Contains("stage role Player plays hunliqian", tReplay);
            Assert.DoesNotContain("pet:", tReplay);
            Assert.DoesNotContain("Wedding_Replay", tReplay);

            // The back key during replay goes straight to the dressing room with no stage lines
            // left. The counter still reads "0", so replay spent nothing.
            tGame.Run("back");
            string tDress = tGame.Screen();
            Assert.Contains("scene: Dress", tDress);
            Assert.Contains("button Dress_Wedding sprite=dressup_btn_wedding \"0\"", tDress);
            Assert.DoesNotContain("stage", tDress);
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void ShootingHoldsTheCeremonyUntilThePhotoIsClosed()
    {
        using (GameSession tGame = new GameSession())
        {
            EnterSelect(tGame);
            // The shot is taken six seconds in. Four seconds later the photo is up and the Player
            // is still in hunliqian0, so the ceremony is held.
            tGame.Run(Groom01, Church, "wait 6", "click Common_Shoot", "wait 4");
            string tHeld = tGame.Screen();
            Assert.Contains("picture Photo TallenorWedding", tHeld);
            Assert.Contains("stage role Player plays hunliqian0", tHeld);

            // Closing the photo lets the ceremony resume, and within one second the Player is in
            // hunliqian1.
            tGame.Run("click Popup_Close", "wait 1");
            Assert.Contains("stage role Player plays hunliqian1", tGame.Screen());
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void InFreeWalkATapWalksTheBrideADragTurnsAndAPinchZoomsTheCameraWithinItsLimits()
    {
        using (GameSession tGame = FreeWalkInFurnishedChurch())
        {
            // The distance printed is measured from the bride: sqrt(9² + 10² + 22²) = sqrt(665) ≈
            // 25.8.
            Assert.Contains("stage: bride at (0.0, 0.0, 0.0), camera at (9.0, 10.0, 22.0), 25.8 away", tGame.Screen());

            tGame.Run("tap 403 65");
            // The bride walks to (3, 0, 3), and the camera keeps the same (9, 10, 22) offset,
            // giving (12, 10, 25).
            Assert.Contains("stage: bride at (3.0, 0.0, 3.0), camera at (12.0, 10.0, 25.0), 25.8 away", tGame.Screen());

            // nearest 10 from the point looked at, 4 above the bride; farther stops at the wall
            tGame.Run("pinch 700 500 150");
            // Worked: the focus is (3, 4, 3), and the camera sits 10 from it along the unit
            // direction (0.367, 0.245, 0.898), at about (6.7, 6.4, 12.0). That point is
            // sqrt(135.7) ≈ 11.6 from the bride.
            Assert.Contains("11.6 away", tGame.Screen());
            tGame.Run("pinch 700 500 -150", "pinch 700 500 -150");
            // The camera stays on the same line from the focus but stops at z 44.5, the near face
            // of the one-unit-thick wall centred at z 45.
            Assert.Contains("stage: bride at (3.0, 0.0, 3.0), camera at (20.0, 15.3, 44.5)", tGame.Screen());

            // turned away from the wall the camera goes to its farthest, 100; raised, to 85 degrees
            tGame.Run("drag 700 500 900 500");
            // Worked: at distance 100 from the focus with the same pitch, the camera is 24.5 above
            // the focus and about 97 across. Measured from the bride, that is sqrt(97² + 28.5²) ≈
            // 101.1.
            Assert.Contains("101.1 away", tGame.Screen());
            tGame.Run("drag 700 600 700 100");
            // Worked: 4 + 100 · sin 85° ≈ 4 + 99.6 = 103.6.
            Assert.Matches(@"camera at \([-0-9.]+, 103\.6, [-0-9.]+\)", tGame.Screen());
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void ATapOnAnInteractionWalksToItsAreaAndPlaysTheRoleClipWhichATapMeanwhileInterrupts()
    {
        using (GameSession tGame = FreeWalkInFurnishedChurch())
        {
            // walked into the area, the bride stands on its spot at her own height, facing its way
            tGame.Run("tap 186 72", "tap 481 271");
            string tBlessing = tGame.Screen();
            Assert.Contains("stage: bride at (6.0, 0.0, 0.0)", tBlessing);
            // The bride takes the Blessing's mainCharacterAnimName, daiji_01, while the pastor
            // plays its roleAnimName, hunli.
            Assert.Contains("stage role Player plays daiji_01", tBlessing);
            Assert.Contains("stage role wedding_role_pastor plays hunli,", tBlessing);

            // the pastor's clip would go on for two more seconds; the tap waiting is then walked
            tGame.Run("tap 403 65");
            string tInterrupted = tGame.Screen();
            Assert.Contains("stage role wedding_role_pastor plays daiji,", tInterrupted);
            // The same screen point as the first free-walk tap is used again. With the camera
            // keeping its offset from the bride at (6, 0, 0), that point now lands at (6 + 3, 0, 0
            // + 3).
            Assert.Contains("stage: bride at (9.0, 0.0, 3.0)", tInterrupted);
            Assert.Contains("stage role Player plays zoulu_daiji", tInterrupted);

            // a tap meanwhile on an interaction out of reach is walked to and played
            tGame.Run("tap 594 311", "tap 616 340");
            Assert.Contains("stage effect particle_system_wedding_celebration_01", tGame.Screen());
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void AnAreasSongPlaysOnTheMusicChannelUntilItEndsOrTheBrideLeavesAndItsFireworksShowForTheirTime()
    {
        using (GameSession tGame = FreeWalkInFurnishedChurch())
        {
            tGame.Run("tap 803 286");
            // The song plays while the bride is in the Song area. Four seconds later the free-walk
            // music 5.1 is back.
            Assert.Contains("music: 3.4 playing", tGame.Screen());
            tGame.Run("wait 4");
            Assert.Contains("music: 5.1 playing", tGame.Screen());

            // again from within the area; walking off to the fireworks ends the song early
            tGame.Run("tap 628 262");
            Assert.Contains("music: 3.4 playing", tGame.Screen());
            // This tap leaves the Song area, so 5.1 returns at once, and the bride reaches the
            // Fireworks, which shows its effect.
            tGame.Run("tap 212 340");
            string tFireworks = tGame.Screen();
            Assert.Contains("music: 5.1 playing", tFireworks);
            Assert.Contains("stage effect particle_system_wedding_celebration_01", tFireworks);
            // Three seconds is the Fireworks' objectDuration, after which the effect is gone.
            tGame.Run("wait 3");
            Assert.DoesNotContain("stage effect", tGame.Screen());
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void AnAreasHiddenDressIsGivenOnceWithItsPopupThenPutOnAndTheGroomChanged()
    {
        using (GameSession tGame = FreeWalkInFurnishedChurch())
        {
            tGame.Run("tap 754 46");
            // The Present interaction first shows its popup texture.
            Assert.Contains("picture Present present_hidden_dress", tGame.Screen());

            tGame.Run("wait 12");
            string tDressed = tGame.Screen();
            // Twelve seconds later the hidden dress is on, and the groom wears the body for the
            // bridegroomModelInfoName given in FurnishChurch.
            Assert.Contains("dress_b (dress_01_dress_b_d)", tDressed);
            Assert.Matches(@"stage role wedding_role_bridegroom plays \w+, wears xinlang04_body", tDressed);
            tGame.Run("wait 6");
            // The camera is again at the free-walk offset (9, 10, 22) from the bride: 5.7 + 22 =
            // 27.7.
            Assert.Contains("stage: bride at (0.0, 0.0, 5.7), camera at (9.0, 10.0, 27.7)", tGame.Screen());

            tGame.Run("tap 566 201");
            string tAgain = tGame.Screen();
            // A second tap on the Present brings up neither its popup nor a mask, so the dress is
            // given only once.
            Assert.DoesNotContain("picture Present", tAgain);
            Assert.DoesNotContain("mask:", tAgain);
            tGame.AssertNoErrors();
        }
    }

    #region The church's furnishing
    /// <summary>
    /// Run in the game: the church level, when it loads, holds besides its ground the camera's
    /// paths for the first clip, a wall (layer 12) behind the camera's free-walk start and an
    /// interaction at each side of the bride, as a level would. The blessing's point is half a unit
    /// above the floor.
    /// </summary>
    private static void FurnishChurch()
    {
        Engine.RegisterLevel("Church", delegate
        {
            // The church's base level is built first. The lookup below needs an object tagged
            // Environment, and if none existed, .transform would throw.
            GameHost.WeddingLevel("Church");
            Transform tEnvironment = GameObject.FindWithTag("Environment").transform;

            // These node pairs give the checks earlier in the file: the camera moves from x 0 to x
            // 10 at height 5, while its focus rises from 1 to 3.
            Path(tEnvironment, "camera_motion_hunliqian", new Vector3(0f, 5f, -20f), new Vector3(10f, 5f, -20f));
            Path(tEnvironment, "camera_focus_hunliqian", new Vector3(0f, 1f, 0f), new Vector3(0f, 3f, 0f));

            // This wall sits at z 45 with a thickness of 1, so its near face is at 44.5. It is 200
            // wide and high, and its layer is 12 where the spots use 13.
            GameObject tWall = new GameObject("Wall");
            tWall.layer = 12;
            tWall.transform.parent = tEnvironment;
            tWall.transform.position = new Vector3(0f, 0f, 45f);
            tWall.AddComponent<BoxCollider>().size = new Vector3(200f, 200f, 1f);

            // The Blessing stands at x 6, to one side of the bride's start. Its trigger area is
            // raised half a unit, so it spans 0.5 to 2.5 in height.
            GameSceneContentInteractionPlayRoleAnimation tBlessing = Interaction<GameSceneContentInteractionPlayRoleAnimation>(tEnvironment, "Blessing", new Vector3(6f, 0f, 0f));
            tBlessing.targetRoleType = GameWeddingContentType.Pastor;
            tBlessing.roleAnimName = "hunli";
            tBlessing.playWithMainCharacter = true;
            tBlessing.mainCharacterAnimName = "daiji_01";
            tBlessing.triggerArea.transform.localPosition = new Vector3(0f, 0.5f, 0f);

            // The Song stands at x -6, on the bride's other side, and plays the clip named "3.4".
            Interaction<GameSceneContentInteractionPlayAudio>(tEnvironment, "Song", new Vector3(-6f, 0f, 0f)).audioClipResourceName = "3.4";

            // The Fireworks stand at z -8, and their effect is removed after three seconds.
            GameSceneContentInteractionInstantiatePrefabObject tFireworks = Interaction<GameSceneContentInteractionInstantiatePrefabObject>(tEnvironment, "Fireworks", new Vector3(0f, 0f, -8f));
            tFireworks.objectResNames = new string[] { "particle_system_wedding_celebration_01" };
            tFireworks.objectDuration = 3f;

            // The Present stands at z 8 and gives one style, pack 1 style 3. It also changes the
            // groom to bridegroom_04 and loads its popup from Resources.
            GameSceneContentInteractionPresentHiddenDress tPresent = Interaction<GameSceneContentInteractionPresentHiddenDress>(tEnvironment, "Present", new Vector3(0f, 0f, 8f));
            tPresent.hiddenDressProductId = GameStoreProductId.Hidden_Cinderella;
            tPresent.dressStylePackIds = new int[] { 1 };
            tPresent.dressStyleIds = new int[] { 3 };
            tPresent.dressedAnimName = "daiji_01";
            tPresent.bridegroomModelInfoName = "bridegroom_04";
            tPresent.bridegroomDressAnimName = "daiji01";
            tPresent.presentPopupPrefabObject = Resources.Load("ui_popup_present_hidden_dress") as GameObject;
            tPresent.presentPopupTexture = Resources.Load("present_hidden_dress") as Texture2D;
        });
    }

    private static void Path(Transform pEnvironment, string pName, params Vector3[] pNodes)
    {
        // Each path is a child of the environment, and its pathName matches the object's name. The
        // nodes are appended in the order given, which sets the path's direction.
        GameObject tPathObj = new GameObject(pName);
        tPathObj.transform.parent = pEnvironment;
        iTweenPath tPath = tPathObj.AddComponent<iTweenPath>();
        tPath.pathName = pName;
        tPath.nodes.AddRange(pNodes);
    }

    /// <summary>A spot to tap (layer 13) with the interaction, and its trigger area around it.</summary>
    private static T Interaction<T>(Transform pEnvironment, string pName, Vector3 pPosition) where T : GameSceneContentInteraction
    {
        // The tappable body is 2 × 3 × 2, and its centre is raised 1.5 so the box rests on the
        // spot's floor.
        GameObject tSpot = new GameObject(pName);
        tSpot.layer = 13;
        tSpot.transform.parent = pEnvironment;
        tSpot.transform.position = pPosition;
        BoxCollider tBody = tSpot.AddComponent<BoxCollider>();
        tBody.center = new Vector3(0f, 1.5f, 0f);
        tBody.size = new Vector3(2f, 3f, 2f);

        // The trigger is a child at the spot's own position. With size 4 × 2 × 4 and centre 1 up,
        // it reaches two units out on each side and from the floor to 2 up.
        GameObject tArea = new GameObject(pName + " Area");
        tArea.transform.parent = tSpot.transform;
        tArea.transform.localPosition = Vector3.zero;
        BoxCollider tTrigger = tArea.AddComponent<BoxCollider>();
        tTrigger.isTrigger = true;
        tTrigger.center = new Vector3(0f, 1f, 0f);
        tTrigger.size = new Vector3(4f, 2f, 4f);
        tArea.AddComponent<GameSceneContentInteractionArea>();

        // The interaction component is added last, after the trigger collider exists, and
        // triggerArea is pointed at that collider.
        T tInteraction = tSpot.AddComponent<T>();
        tInteraction.triggerArea = tTrigger;
        return tInteraction;
    }
    #endregion
}
