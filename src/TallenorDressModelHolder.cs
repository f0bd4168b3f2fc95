using UnityEngine;

/// <summary>
/// Main asset of a dress model bundle: the model to instantiate, and the names of the character's
/// bones its skinned mesh binds to, in bone order.
/// </summary>
public class TallenorDressModelHolder : ScriptableObject
{
    public GameObject model;
    public string[] boneNames;
}
