using UnityEngine;

/// <summary>
/// The languages the common Tallenor settings tell apart.
/// </summary>
public enum TallenorLanguage
{
    English,
    ChineseSimplified,
    ChineseTraditional,
    Japanese,
    Korean,
}
