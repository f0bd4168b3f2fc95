// Stand-in for NGUI's Localization (NGUI is not available here): no text file is read, so a key has
// no entry in any language and gives the key itself, as NGUI does.

public static class Localization
{
    /// <summary>Set by the game once it has chosen the language.</summary>
    public static bool localizationHasBeenSet = false;

    /// <summary>The language the game chose, such as "language_ja".</summary>
    public static string language = "English";

    /// <summary>The text of the key in the selected language: the key itself.</summary>
    public static string Get(string pKey)
    {
        return pKey;
    }
}
