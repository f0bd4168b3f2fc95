using UnityEngine;

/// <summary>
/// A button that carries a GameButtonId.
/// </summary>
public interface IGameUIButtonIdentifier
{
    GameButtonId ButtonId { get; }
}
