using UnityEngine;
using Xunit;

/// <summary>
/// The expansion download screen fits its background to the screen. Nothing in the game loads its
/// level (the phone's expansion downloader did), so the test builds that level itself.
/// </summary>
public class ExpansionDownloadTest
{
    private static Rect FitBackground(int pTextureWidth, int pTextureHeight, out UITexture pBackground)
    {
        Engine.Reset();
        GameObject tScreen = new GameObject("Expansion Download");
        GameObject tChild = new GameObject("Background");
        tChild.transform.parent = tScreen.transform;
        pBackground = tChild.AddComponent<UITexture>();
        pBackground.mainTexture = new Texture2D(pTextureWidth, pTextureHeight);
        tScreen.AddComponent<ExpansionDownloadSceneManager>();
        Engine.Frame();
        return pBackground.uvRect;
    }

    [Fact]
    public void AWideTextureIsCroppedAtTheSidesAndATallOneAtTopAndBottom()
    {
        UITexture tBackground;
        Rect tWide = FitBackground(200, 100, out tBackground);
        Assert.Equal(Screen.width, tBackground.width);
        Assert.Equal(Screen.height, tBackground.height);
        Assert.Equal(1f / 6f, tWide.x, 3);
        Assert.Equal(2f / 3f, tWide.width, 3);
        Assert.Equal(0f, tWide.y, 3);
        Assert.Equal(1f, tWide.height, 3);

        Rect tTall = FitBackground(100, 200, out tBackground);
        Assert.Equal(0f, tTall.x, 3);
        Assert.Equal(1f, tTall.width, 3);
        Assert.Equal(0.3125f, tTall.y, 3);
        Assert.Equal(0.375f, tTall.height, 3);
    }
}
