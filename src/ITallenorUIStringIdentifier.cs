using UnityEngine;

/// <summary>
/// Marks a widget that carries a string id (its own StringIdentifier), such as the content name a
/// button stands for.
/// </summary>
public interface ITallenorUIStringIdentifier
{
}
