using Xunit;

/// <summary>
/// Main → Start: the dress bundles load from StreamingAssets and the dressing room opens behind
/// the curtain, with the bride in a random basic outfit (one basic item per category).
/// </summary>
public class DressDataTest
{
    [Fact]
    public void StartOpensTheDressingRoomWithTheBrideInABasicOutfit()
    {
        using (GameSession tGame = new GameSession())
        {
            Assert.Contains("InterstitialShow", tGame.Run("click Main_Start", "wait 3"));
            string tScreen = tGame.Screen();
            Assert.Contains("scene: Dress", tScreen);
            foreach (string tButton in new string[] { "Common_Back", "Dress_Random", "Dress_Store", "Dress_ImagePhoto", "Dress_CameraPhoto" })
            {
                Assert.Contains("button " + tButton + " sprite=", tScreen);
            }
            Assert.Contains("button Dress_Wedding sprite=dressup_btn_wedding \"1\"", tScreen); // the day's present given
            Assert.Contains("button category 000 sprite=dressup_btn_faxing", tScreen);
            // the only basic hair and dress, each with the texture of its model pack
            Assert.Contains("character: hair_a (hair_01_hair_a_d), dress_a (dress_01_dress_a_d)", tScreen);
            Assert.Contains("pet: tianshi01_body", tScreen);
            tGame.AssertNoErrors();
        }
    }
}
