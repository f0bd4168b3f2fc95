/*
 * Each test drives a fresh GameSession, which runs the game in its own domain on its own
 * saved-data folder. It sends text commands such as click, tap, drag, pinch, wait, back and
 * answer, then checks the printed output or the "screen" dump with substring and regex assertions.
 * Enter gets past the day's present by waiting. The first test builds its session by hand because
 * it needs that present still open. Restart keeps the saved record, so tests can check what lasts
 * across starts, and every test ends by asserting that the game logged no errors.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The dressing room's jobs: the start, categories, wearing and taking off, skin, pet, random,
/// locked items, the view, the daily present, the wedding, the photo buttons and back.
/// </summary>
public class DressTest
{
    /// <summary>
    /// Button names exactly as the screen prints them; the assertions join "button " and the name,
    /// so each string must match character for character.
    /// </summary>
    private const string Hair = "category 000";
    private const string Dress = "category 002";
    private const string Skin = "category 008";
    private const string Pet = "category 009";
    private const string HairA = "_style 001 - item 000";
    private const string HairB = "_style 001 - item 001";
    private const string DressB = "_style 001 - item 003";
    /// <summary>
    /// Unlike the three items above it, this name has no leading underscore. Its use pairs it with
    /// "[locked]", and once the dress is bought StoreTest clicks the underscored form "_style 001 -
    /// item 004".
    /// </summary>
    private const string DressC = "style 001 - item 004";

    /// <summary>A game in the dressing room, the day's present closed by itself.</summary>
    private static GameSession Enter()
    {
        // The caller owns the returned session and must dispose it; every test wraps it in using
        // so its data folder is removed.
        GameSession tGame = new GameSession();
        // Two seconds is enough for the day's present to close by itself, so callers start in the
        // room with no mask over it.
        tGame.Run("click Main_Start", "wait 2");
        return tGame;
    }

    /// <summary>
    /// Main → Start: the dress bundles load from StreamingAssets and the dressing room opens behind
    /// the curtain, with the bride in a random basic outfit (one basic item per category).
    /// </summary>
    [Fact]
    public void StartOpensTheRoomWithABasicOutfitAndTheFirstEntryOfADayPresentsAnInvitationOnce()
    {
        // Built without Enter because this test needs the present still open right after the
        // start.
        using (GameSession tGame = new GameSession())
        {
            // Run joins the output of both commands, so the assertions below search the click's
            // output (the interstitial) and the screen dump together.
            string tPresent = tGame.Run("click Main_Start", "screen");
            Assert.Contains("InterstitialShow", tPresent);
            Assert.Contains("mask: alpha 0.75 (blocks touches)", tPresent);
            Assert.Contains("label Count \"+1\"", tPresent);
            // While the present is open the wedding button still shows "0"; after back it shows
            // "1", so the invitation is only counted once the present closes.
            Assert.Contains("dressup_btn_wedding \"0\"", tPresent);

            // back closes the present, not the room
            string tClosed = tGame.Run("back", "screen");
            Assert.Contains("scene: Dress", tClosed);
            Assert.DoesNotContain("Count", tClosed);
            Assert.DoesNotContain("mask:", tClosed);
            Assert.Contains("dressup_btn_wedding \"1\"", tClosed);
            foreach (string tButton in new string[] { "Common_Back", "Dress_Random", "Dress_Store", "Dress_ImagePhoto", "Dress_CameraPhoto" })
            {
                Assert.Contains("button " + tButton + " sprite=", tClosed);
            }
            Assert.Contains("button category 000 sprite=dressup_btn_faxing", tClosed);
            // the only basic hair and dress, each with the texture of its model pack
            Assert.Contains("character: hair_a (hair_01_hair_a_d), dress_a (dress_01_dress_a_d)", tClosed);
            Assert.Contains("pet: tianshi01_body", tClosed);
            tGame.AssertNoErrors();

            // Restart starts a new domain on the same saved data; on this second start the present
            // does not show again and the count stays at "1", so the once-per-day record comes
            // from the save.
            tGame.Restart();
            string tAgain = tGame.Run("click Main_Start", "screen");
            Assert.DoesNotContain("Count", tAgain);
            Assert.Contains("dressup_btn_wedding \"1\"", tAgain);
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void ACategoryShowsItsIconsAndClosesOnItselfOnATapOrWhenIdle()
    {
        using (GameSession tGame = Enter())
        {
            string tHair = tGame.Run("click " + Hair, "screen");
            Assert.Contains("button " + HairA + " sprite=hair_a [selected]", tHair);
            // The trailing "\n" pins the end of the line, proving hair_b carries no "[selected]"
            // or other tag.
            Assert.Contains("button " + HairB + " sprite=hair_b\n", tHair);
            Assert.Contains("content at 1.16 ", tHair);

            // Opening a second category replaces the first list rather than adding to it.
            string tDress = tGame.Run("click " + Dress, "screen");
            Assert.DoesNotContain("sprite=hair_", tDress);
            Assert.Contains("sprite=dress_a [selected]", tDress);
            Assert.Contains("button " + DressC + " sprite=dress_c [locked]", tDress);

            // Clicking the open category a second time closes it.
            string tClosed = tGame.Run("click " + Dress, "screen");
            Assert.DoesNotContain("sprite=dress_", tClosed);
            Assert.Contains("content at 0.00 ", tClosed);
            Assert.Contains("sprite=dress_b", tGame.Run("click " + Dress, "screen"));
            // A tap outside the list closes it too.
            Assert.DoesNotContain("sprite=dress_", tGame.Run("tap 700 400", "screen"));

            Assert.Contains("sprite=dress_b", tGame.Run("click " + Dress, "wait 5", "screen"));
            // Idle timing traced: the list is still open after 5 seconds and closed after 7, so
            // the idle close falls between the two.
            Assert.DoesNotContain("sprite=dress_", tGame.Run("wait 2", "screen"));
            // wearing an item restarts the idle time
            Assert.DoesNotContain("sprite=hair_", tGame.Run("click " + Hair, "click " + HairB, "wait 8", "screen"));
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void AnIconPutsItsItemOnInPlaceOfTheClashingOneAndTakesItOffAgain()
    {
        using (GameSession tGame = Enter())
        {
            Assert.Contains("turn 273,", tGame.Run("click " + Hair, "drag 600 400 700 410", "screen"));

            string tOn = tGame.Run("click " + HairB, "screen");
            // The newly worn item is listed after the others (dress_a, then hair_b), and the "\n"
            // pins the line's end.
            Assert.Contains("character: dress_a (dress_01_dress_a_d), hair_b (hair_01_hair_b_d)\n", tOn);
            Assert.Contains("sprite=hair_a\n", tOn);
            Assert.Contains("sprite=hair_b [selected]", tOn);
            Assert.Contains("view: turn 0,", tOn);

            // taken off, the basic hair fills back in; the basic hair itself cannot be taken off
            string tOff = tGame.Run("click " + HairB, "screen");
            Assert.Contains("character: dress_a (dress_01_dress_a_d), hair_a (hair_01_hair_a_d)\n", tOff);
            Assert.Contains("sprite=hair_a [selected]", tOff);
            // Clicking the worn basic hair leaves it on, since a basic item cannot be taken off.
            Assert.Contains("hair_a (hair_01_hair_a_d)", tGame.Run("click " + HairA, "screen"));

            tGame.Run("click " + HairB, "click " + Dress, "click " + DressB);
            string tSuit = tGame.Screen();
            Assert.Contains("character: hair_b (hair_01_hair_b_d), dress_b (dress_01_dress_b_d)\n", tSuit);
            // hair_b with dress_b together switch the suit effect on; neither a-item does this on
            // its own.
            Assert.Contains("effects: suit on", tSuit);
            // taken off and put on again within its ten seconds, the suit's new effect runs its own time
            Assert.Contains("effects: suit off", tGame.Run("click " + Hair, "click " + HairB, "screen"));
            // Five seconds after the hair goes back on, the new suit effect still runs; its time
            // is not the time left from the first one.
            Assert.Contains("effects: suit on", tGame.Run("click " + HairB, "wait 5", "screen"));
            // still worn after going back to the main menu and in again
            Assert.Contains("character: dress_b (dress_01_dress_b_d), hair_b (hair_01_hair_b_d)\n", tGame.Run("click Common_Back", "click Main_Start", "wait 1", "screen"));
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void ASkinIconChangesTheSkinOfTheWornItemsThatHaveIt()
    {
        using (GameSession tGame = Enter())
        {
            string tSkin = tGame.Run("click " + Skin, "click skin_b", "screen");
            // The skin line gives each worn item with a skin together with its new texture, ended
            // by ";".
            Assert.Contains("skin: dress_a dress_01_skin_b_d;", tSkin);
            Assert.Contains("sprite=skin_a\n", tSkin);
            Assert.Contains("sprite=skin_b [selected]", tSkin);
            // A second click on the selected skin keeps it selected; skins do not toggle off the
            // way items do.
            Assert.Contains("sprite=skin_b [selected]", tGame.Run("click skin_b", "screen"));

            // A dress put on afterwards takes the chosen skin too.
            Assert.Contains("skin: dress_b dress_01_skin_b_d;", tGame.Run("click " + Dress, "click " + DressB, "screen"));
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void APetIconPutsThatPetOnTheRigAndTakesItAwayAgain()
    {
        using (GameSession tGame = Enter())
        {
            // Opening the pet category marks the rig's current pet as selected.
            Assert.Contains("sprite=pet_angle_01 [selected]", tGame.Run("click " + Pet, "screen"));
            string tPet = tGame.Run("click pet_angle_02", "screen");
            Assert.Contains("pet: tianshi02_body", tPet);
            Assert.Contains("sprite=pet_angle_01\n", tPet);
            Assert.Contains("sprite=pet_angle_02 [selected]", tPet);

            // Clicking the selected pet removes it, so no icon stays selected.
            string tNone = tGame.Run("click pet_angle_02", "screen");
            Assert.Contains("pet: nothing", tNone);
            Assert.DoesNotContain("[selected]", tNone);
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void RandomPutsOnOneUnlockedItemPerCategory()
    {
        using (GameSession tGame = Enter())
        {
            // Four rounds, so one random pick is not taken for the rule.
            for (int i = 0; i < 4; ++i)
            {
                string tWorn = Regex.Match(tGame.Run("click Dress_Random", "screen"), "character: (.*)").Groups[1].Value;
                Assert.Matches(@"^(hair_[ab] \(\w+\), dress_[ab] \(\w+\)|dress_[ab] \(\w+\), hair_[ab] \(\w+\))$", tWorn);
            }
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void ALockedItemLeadsToTheStore()
    {
        using (GameSession tGame = Enter())
        {
            // The locked item's click prints StartActivityIndicator while the store scene loads.
            string tOutput = tGame.Run("click " + Dress, "click " + DressC);
            Assert.Contains("StartActivityIndicator", tOutput);
            Assert.Contains("scene: Store", tGame.Screen());
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void DragsTurnAndPanThePictureAndAPinchZoomsItWithinTheLimits()
    {
        using (GameSession tGame = Enter())
        {
            Assert.Contains("gesture icons: Drag, Pinch", tGame.Screen());
            string tTurned = tGame.Run("drag 600 400 700 410", "screen");
            Assert.Contains("view: turn 273, content at 0.00 0.00 scale 1.00", tTurned);
            Assert.Contains("gesture icons: Pinch", tTurned);
            // At scale 1.00 a mostly vertical drag leaves the content at 0,0, so there is nothing
            // to pan.
            Assert.Contains("content at 0.00 0.00 scale 1.00", tGame.Run("drag 600 300 605 500", "screen"));
            Assert.Contains("scale 2.50", tGame.Run("pinch 600 400 400", "screen"));

            // At scale 2.50 a long upward drag stops at -5.52.
            string tLow = tGame.Run("drag 600 700 605 20", "screen");
            Assert.Contains("content at 0.00 -5.52 scale 2.50", tLow);
            // The same drag again stays at -5.52, so that is the lower limit.
            Assert.Contains("content at 0.00 -5.52 ", tGame.Run("drag 600 700 605 20", "screen"));
            tGame.Run("drag 600 20 605 700");
            // Two long downward drags reach only 2.52, the upper limit.
            Assert.Contains("content at 0.00 2.52 ", tGame.Run("drag 600 20 605 700", "screen"));
            // A pinch of -150 brings the scale back to 1.00 and the content back to centre.
            Assert.Contains("content at 0.00 0.00 scale 1.00", tGame.Run("pinch 600 400 -150", "screen"));
            // the icons of gestures once used stay away
            Assert.DoesNotContain("gesture icons", tGame.Run("back", "click Main_Start", "wait 1", "screen"));
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void TheWeddingNeedsAnInvitationElseItOffersTheStore()
    {
        using (GameSession tGame = Enter())
        {
            // The invitation counted from the day's present opens the wedding selection straight
            // away.
            Assert.Contains("scene: Wedding_Select", tGame.Run("click Dress_Wedding", "screen"));

            // the same day, with the invitation spent
            tGame.SavedRecord = Regex.Replace(tGame.SavedRecord, @"(?m)^int\t-?\d+\t-?\d+\n", string.Empty);
            tGame.Restart();
            string tAsked = tGame.Run("click Main_Start", "click Dress_Wedding");
            Assert.Contains("message=\"txt_prompt_info_no_invitation\"", tAsked);
            // Answering no keeps the room open and the count at "0".
            Assert.Contains("dressup_btn_wedding \"0\"", tGame.Run("answer txt_prompt_button_no", "screen"));
            // Answering yes leads to the store.
            tGame.Run("click Dress_Wedding", "answer txt_prompt_button_yes");
            Assert.Contains("scene: Store", tGame.Screen());
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void ThePhotoButtonsOpenTheirScenesAndBackReturnsToTheMenu()
    {
        using (GameSession tGame = Enter())
        {
            Assert.Contains("scene: Photo_Image", tGame.Run("click Dress_ImagePhoto", "wait 1", "screen"));
            // Common_Back from a photo scene returns to the dressing room, where the camera button
            // is then clicked.
            Assert.Contains("scene: Photo_Camera", tGame.Run("click Common_Back", "click Dress_CameraPhoto", "wait 1", "screen"));
            // Two backs trace photo, then room, then main menu.
            Assert.Contains("scene: Main", tGame.Run("click Common_Back", "click Common_Back", "screen"));
            // The back key in the room goes straight to the main menu.
            Assert.Contains("scene: Main", tGame.Run("click Main_Start", "back", "screen"));
            tGame.AssertNoErrors();
        }
    }
}
