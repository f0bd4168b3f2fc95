/*
 * Each test starts a fresh session, which opens on the main menu, so no helper is needed. The
 * tests assert on the screen dump, on a command's own output, or on the saved record, and each
 * ends with AssertNoErrors.
 */
using Xunit;

/// <summary>The start and the main menu's jobs.</summary>
public class MainMenuTest
{
    [Fact]
    public void TheGameStartsOnTheMainMenuWithItsMusic()
    {
        using (GameSession tGame = new GameSession())
        {
            string tScreen = tGame.Screen();
            Assert.Contains("scene: Main", tScreen);
            Assert.Contains("button Main_Start", tScreen);
            Assert.Contains("button Main_Music", tScreen);
            Assert.Contains("button Main_ForParents", tScreen);
            // These three menu buttons are not shown at all.
            Assert.DoesNotContain("Main_Contest", tScreen);
            Assert.DoesNotContain("Main_Facebook", tScreen);
            Assert.DoesNotContain("Main_MoreGame", tScreen);
            Assert.DoesNotContain("mask:", tScreen);
            Assert.Contains("music: 5.1 playing", tScreen);
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void TheMusicSwitchTurnsMusicAndClickSoundsOffAndOn()
    {
        using (GameSession tGame = new GameSession())
        {
            tGame.Run("click Main_Music");
            string tOff = tGame.Screen();
            Assert.Contains("music: 5.1 stopped", tOff);
            Assert.Contains("Main_Music sprite=main_btn_music_off", tOff);
            Assert.Contains("[off]", tOff);
            // The click sounds are counted as 0 played out of at least one, so with music off the
            // clicks also make no sound.
            Assert.Matches("click sounds: 0 of [1-9]", tOff);

            tGame.Run("click Main_Music");
            string tOn = tGame.Screen();
            Assert.Contains("music: 5.1 playing", tOn);
            Assert.Contains("Main_Music sprite=main_btn_music_on", tOn);
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void ForParentsPassesTheGateAndOpensThePrivacyPolicy()
    {
        using (GameSession tGame = new GameSession())
        {
            // The parents' gate is passed within this one click; the output names the page that
            // opens.
            string tOutput = tGame.Run("click Main_ForParents");
            Assert.Contains("PrivacyPolicy.html", tOutput);
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void TheAppShelfShowsOnClickAndSlidesInAndOutWithTheScene()
    {
        using (GameSession tGame = new GameSession())
        {
            Assert.Contains("app shelf: y 50", tGame.Screen());
            Assert.Contains("moreApps", tGame.Run("click Texture_MoreApp"));
            tGame.Run("click Main_Start");
            // Entering the room slides the shelf from y 50 to y -100.
            Assert.Contains("app shelf: y -100", tGame.Screen());
            // A tap where the shelf sat on the menu no longer opens the app list.
            Assert.DoesNotContain("moreApps", tGame.Run("tap 450 284"));
            tGame.AssertNoErrors();
        }
    }

    [Fact]
    public void TheBackKeySavesAndQuits()
    {
        using (GameSession tGame = new GameSession())
        {
            // Back on the menu quits, and the saved record then holds record_version, so the quit
            // writes the save.
            Assert.Contains("[quit]", tGame.Run("back"));
            Assert.True(tGame.Host.HasQuit);
            Assert.Contains("record_version", tGame.SavedRecord);
            tGame.AssertNoErrors();
        }
    }
}
