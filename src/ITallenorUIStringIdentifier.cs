using UnityEngine;

/// <summary>
/// A widget that carries a string id, such as the content name a button stands for.
/// </summary>
public interface ITallenorUIStringIdentifier
{
    string StringIdentifier { get; set; }
}
