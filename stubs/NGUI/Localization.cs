// Stand-in for NGUI's Localization (NGUI is not available here): texts by key for the selected
// language; a key without an entry gives the key itself, as NGUI does. No text file is read.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
    /// <summary>Set by the game once it has chosen the language.</summary>
    public static bool localizationHasBeenSet = false;

    private static string sLanguage = "English";
    private static readonly Dictionary<string, Dictionary<string, string>> sDictionaries = new Dictionary<string, Dictionary<string, string>>();

    public static string language
    {
        get { return sLanguage; }
        set { sLanguage = string.IsNullOrEmpty(value) ? "English" : value; }
    }

    /// <summary>The text of the key in the selected language, or the key itself.</summary>
    public static string Get(string pKey)
    {
        if (string.IsNullOrEmpty(pKey)) return pKey;
        Dictionary<string, string> tDictionary;
        string tText;
        if (sDictionaries.TryGetValue(sLanguage, out tDictionary) && tDictionary.TryGetValue(pKey, out tText)) return tText;
        return pKey;
    }
}
