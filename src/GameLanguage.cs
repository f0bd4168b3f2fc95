using UnityEngine;

/// <summary>
/// The languages the game is localised to.
/// </summary>
public enum GameLanguage
{
    English,
    ChineseSimplified,
    ChineseTraditional,
    Japanese,
    Korean,
    German,
    Portuguese,
    French,
    Spanish,
}
