/*
 * Each test goes from the main menu through the dressing room into one photo scene and drives it
 * with commands. Backgrounds pulls every "background:" line out of a screen dump, so page changes
 * can be checked with Assert.Equal. The album test writes a temporary picture and deletes it in
 * finally. The later tests cover the popup that shooting opens and how it holds back the scene's
 * own buttons.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The photo scenes' jobs: the backgrounds and the album (image photo), the cameras (camera
/// photo), the group mode, the effects and the gestures on the character (both), shooting, back.
/// </summary>
public class PhotoTest
{
    /// <summary>
    /// The prompts' OK answer. Alerts are closed with it before the next click.
    /// </summary>
    private const string Ok = "txt_prompt_button_ok";

    /// <summary>
    /// Goes from the main menu through the dressing room (where the daily present closes by
    /// itself) into a photo scene; returns its screen.
    /// </summary>
    private static string Enter(GameSession pGame, string pPhotoButton)
    {
        // "wait 1" lets the photo scene finish loading before the screen is read.
        pGame.Run("click Main_Start", "wait 2", "click " + pPhotoButton, "wait 1");
        return pGame.Screen();
    }

    /// <summary>The backgrounds the screen shows.</summary>
    private static string Backgrounds(string pScreen)
    {
        // Joins every background name with single spaces. "background: bg_02" gives "bg_02"; a
        // screen caught mid-glide would give two names and fail Assert.Equal, which is why the
        // tests wait after each page change.
        string tShown = string.Empty;
        foreach (Match tMatch in Regex.Matches(pScreen, "background: (.*)"))
        {
            tShown += (tShown.Length > 0 ? " " : string.Empty) + tMatch.Groups[1].Value.Trim();
        }
        return tShown;
    }

    [Fact]
    public void ImagePhotoOpensOnTheBackgroundTheDressPrefersAndTheArrowsGlideToTheOthers()
    {
        using (GameSession tGame = new GameSession())
        {
            string tScreen = Enter(tGame, "Dress_ImagePhoto");
            Assert.Contains("scene: Photo_Image", tScreen);
            // The worn pack (style_01) prefers bg_02.
            Assert.Equal("bg_02", Backgrounds(tScreen));
            Assert.Contains("button Photo_ModeSwitch sprite=photo_btn_mode_single [on]", tScreen);
            foreach (string tButton in new string[] { "Common_Back", "Common_Shoot", "Photo_Effect", "Photo_ImageAlbum", "Photo_ImagePrev", "Photo_ImageNext" })
            {
                Assert.Contains("button " + tButton, tScreen);
            }
            // The camera switch belongs only to the camera scene.
            Assert.DoesNotContain("Photo_CameraSwitch", tScreen);
            Assert.Contains("role Player at 0.00 0.00 scale 1.00 turn 0", tScreen);

            // With two pages, Next and Prev each glide from bg_02 to bg_01 and back.
            Assert.Equal("bg_01", Backgrounds(tGame.Run("click Photo_ImageNext", "wait 1", "screen")));
            Assert.Equal("bg_02", Backgrounds(tGame.Run("click Photo_ImagePrev", "wait 1", "screen")));
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void ADragOnTheBackgroundSettlesOnTheNearestPageAndASwipeStartingOnItTurnsOne()
    {
        using (GameSession tGame = new GameSession())
        {
            Enter(tGame, "Dress_ImagePhoto");
            // Less than half a page settles back, more than half goes on to the next one.
            Assert.Equal("bg_02", Backgrounds(tGame.Run("drag 700 200 500 200", "wait 3", "screen")));
            Assert.Equal("bg_01", Backgrounds(tGame.Run("drag 900 200 100 200", "wait 3", "screen")));
            // A vertical swipe starting at y 384 lands on the background and turns one page back
            // to bg_02.
            Assert.Equal("bg_02", Backgrounds(tGame.Run("swipe 300 384 300 0", "wait 3", "screen")));
            // Above the background's collider the swipe turns nothing.
            Assert.Equal("bg_02", Backgrounds(tGame.Run("swipe 300 650 300 0", "wait 3", "screen")));
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void TheAlbumPutsThePickedPictureInAsTheCurrentBackgroundAndCancelChangesNothing()
    {
        // A uniquely named temporary file, so runs cannot clash; the finally deletes it even when
        // an assertion fails.
        string tPicture = Path.Combine(Path.GetTempPath(), "album-" + Guid.NewGuid().ToString("N") + ".png");
        File.WriteAllBytes(tPicture, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAADCAIAAAA7ljmRAAAAD0lEQVR42mNgaPiPQDg5AFJYEfVGvpFuAAAAAElFTkSuQmCC"));
        try
        {
            using (GameSession tGame = new GameSession())
            {
                Enter(tGame, "Dress_ImagePhoto");
                // The album button calls the platform picker.
                Assert.Contains("promptForPictureFromAlbum", tGame.Run("click Photo_ImageAlbum"));
                // An "album" answer with no path reports a missing file.
                Assert.Contains("missing file in: album", tGame.Run("album"));
                // Cancelling the picker leaves the background as it was.
                Assert.Equal("bg_02", Backgrounds(tGame.Run("album cancel", "screen")));

                tGame.Run("click Photo_ImageAlbum", "album " + tPicture);
                string tName = Path.GetFileNameWithoutExtension(tPicture);
                // The picked picture becomes the current background under its file name without
                // the extension.
                Assert.Equal(tName, Backgrounds(tGame.Screen()));
                // It joins the loop of backgrounds.
                Assert.Equal("bg_02", Backgrounds(tGame.Run("click Photo_ImageNext", "wait 1", "screen")));
                Assert.Equal(tName, Backgrounds(tGame.Run("click Photo_ImagePrev", "wait 1", "screen")));
                tGame.AssertNoErrors();
            }
        }
        finally
        {
            File.Delete(tPicture);
        }
    }

    [Fact]
    public void CameraPhotoShowsTheBackCameraFirstAndTheSwitchFlipsToTheFrontAndBack()
    {
        using (GameSession tGame = new GameSession())
        {
            string tScreen = Enter(tGame, "Dress_CameraPhoto");
            Assert.Contains("scene: Photo_Camera", tScreen);
            // The camera scene starts on "Camera 0", the back camera.
            Assert.Equal("Camera 0", Backgrounds(tScreen));
            Assert.Contains("button Photo_CameraSwitch", tScreen);
            Assert.DoesNotContain("Photo_ImageAlbum", tScreen);
            Assert.DoesNotContain("Photo_ImagePrev", tScreen);
            Assert.DoesNotContain("Photo_ImageNext", tScreen);

            // A second click during the two-second flip is not taken.
            Assert.Equal("Camera 1", Backgrounds(tGame.Run("click Photo_CameraSwitch", "click Photo_CameraSwitch", "wait 1", "screen")));
            Assert.Equal("Camera 0", Backgrounds(tGame.Run("click Photo_CameraSwitch", "wait 1", "screen")));
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void TheModeSwitchBringsTheGuestsAndMovesTheCharacterToItsPlaceAndTheModeIsKept()
    {
        using (GameSession tGame = new GameSession())
        {
            Enter(tGame, "Dress_CameraPhoto");
            string tGroup = tGame.Run("click Photo_ModeSwitch", "screen");
            // In group mode the switch shows the group sprite with "[off]".
            Assert.Contains("button Photo_ModeSwitch sprite=photo_btn_mode_group [off]", tGroup);
            Assert.Contains("role Player at 1.40 0.00", tGroup);
            Assert.Contains("role photo_role_bridegroom at -1.40 0.00", tGroup);
            // The group places the Player at 1.40, the groom at -1.40 and the heart at 0.80.
            Assert.Contains("role photo_role_heart at 0.80 0.00", tGroup);

            // Group mode carries over into the other photo scene.
            string tImage = tGame.Run("click Common_Back", "click Dress_ImagePhoto", "wait 1", "screen");
            Assert.Contains("scene: Photo_Image", tImage);
            Assert.Contains("role photo_role_bridegroom at -1.40 0.00", tImage);

            string tSolo = tGame.Run("click Photo_ModeSwitch", "screen");
            Assert.Contains("button Photo_ModeSwitch sprite=photo_btn_mode_single [on]", tSolo);
            Assert.Contains("role Player at 0.00 0.00", tSolo);
            // Back in single mode every guest role is gone.
            Assert.DoesNotContain("photo_role", tSolo);
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void TheEffectButtonAlternatesTheSuitEffectAndTheDressSparkles()
    {
        using (GameSession tGame = new GameSession())
        {
            Assert.Contains("effects: suit off, sparkles 0", Enter(tGame, "Dress_ImagePhoto"));
            // Effect clicks alternate. The first runs the suit effect, which is over within 4
            // seconds, the second gives sparkles, and the third runs the suit again.
            Assert.Contains("effects: suit on, sparkles 0", tGame.Run("click Photo_Effect", "screen"));
            Assert.Contains("effects: suit off, sparkles 0", tGame.Run("wait 4", "screen"));
            Assert.Matches("effects: suit off, sparkles [1-9]", tGame.Run("click Photo_Effect", "screen"));
            Assert.Contains("effects: suit on", tGame.Run("click Photo_Effect", "screen"));
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void DraggingMovesTheCharacterAPinchScalesItWithinItsLimitsAndTwoFingersTurnTheGroup()
    {
        using (GameSession tGame = new GameSession())
        {
            Enter(tGame, "Dress_CameraPhoto");
            // A 200-pixel drag moves the Player only along x; y and scale stay as they were.
            Assert.Matches(@"role Player at 1\.[0-9]+ 0\.00 scale 1\.00", tGame.Run("drag 512 384 712 384", "screen"));
            // Pinch limits traced: -150 stops at scale 0.50 and +600 stops at 3.00.
            Assert.Contains("scale 0.50", tGame.Run("pinch 512 384 -150", "screen"));
            Assert.Contains("scale 3.00", tGame.Run("pinch 512 384 600", "screen"));

            // Group mode first, then a two-finger drag turns the whole group.
            string tTurned = tGame.Run("click Photo_ModeSwitch", "drag2 300 300 500 300", "screen");
            string tTurn = Regex.Match(tTurned, "role Player at .* turn ([0-9]+)").Groups[1].Value;
            Assert.NotEqual("0", tTurn);
            // The groom carries the same turn as the Player.
            Assert.Matches("role photo_role_bridegroom at .* turn " + tTurn, tTurned);
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void ShootingShowsThePictureAndItIsSavedToTheAlbumOrShared()
    {
        using (GameSession tGame = new GameSession())
        {
            Enter(tGame, "Dress_ImagePhoto");
            string tPopup = tGame.Run("click Common_Shoot", "screen");
            // The shot opens a popup over a 0.50 mask that blocks touches.
            Assert.Contains("mask: alpha 0.50 (blocks touches)", tPopup);
            Assert.Contains("picture Photo TallenorWedding", tPopup);
            Assert.Contains("button Popup_Album", tPopup);
            Assert.Contains("button Popup_Share", tPopup);

            string tSaved = tGame.Run("click Popup_Album");
            // Keeps the saved file's path so the share below can be checked to use that same
            // image.
            string tPath = Regex.Match(tSaved, "saveImageToGallery (\\S+) \"TallenorWedding\" -> saved").Groups[1].Value;
            Assert.Contains("showAlert title=\"txt_prompt_title_info\" message=\"txt_prompt_info_share_photo_album_succeed\"", tSaved);

            // The OK answer closes the success alert before Share is clicked.
            string tShared = tGame.Run("answer " + Ok, "click Popup_Share");
            Assert.Contains("ShareContentByFacebook image=" + tPath, tShared);
            Assert.Contains("message=\"txt_prompt_info_share_facebook_succeed\"", tShared);

            string tClosed = tGame.Run("answer " + Ok, "click Popup_Close", "screen");
            Assert.DoesNotContain("Popup_", tClosed);
            Assert.DoesNotContain("mask:", tClosed);
            // After the popup closes, the scene's own buttons work again.
            Assert.Equal("bg_01", Backgrounds(tGame.Run("click Photo_ImageNext", "wait 1", "screen")));
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void WhileThePopupShowsTheSceneIgnoresItsButtonsAndBackClosesThePopupFirstThenReturnsToTheDressingRoom()
    {
        using (GameSession tGame = new GameSession())
        {
            Enter(tGame, "Dress_CameraPhoto");
            // With the popup open, Back and the mode switch are ignored. The mode stays "[on]"
            // (single) and the popup stays.
            tGame.Run("click Common_Shoot", "click Common_Back", "click Photo_ModeSwitch");
            string tScreen = tGame.Screen();
            Assert.Contains("scene: Photo_Camera", tScreen);
            Assert.Contains("[on]", tScreen);
            Assert.Contains("button Popup_Close", tScreen);

            // The first back closes only the popup.
            tScreen = tGame.Run("back", "screen");
            Assert.Contains("scene: Photo_Camera", tScreen);
            Assert.DoesNotContain("Popup_", tScreen);

            // The second back returns to the dressing room, and no photo roles are left.
            tScreen = tGame.Run("back", "wait 1", "screen");
            Assert.Contains("scene: Dress", tScreen);
            Assert.Contains("background: dress_bg", tScreen);
            Assert.DoesNotContain("role ", tScreen);
            tGame.AssertNoErrors();
        }
    }
}
