using UnityEngine;

/// <summary>
/// The parts of the wedding ceremony, in the order they play; each has its own animation flows.
/// </summary>
public enum GameWeddingFlowClipType
{
    None = 0,
    HunLiQian,
    ZouLu,
    HunLiHou_JieZhiQian,
    HunLiHou_JieZhiHou,
    HunLiHou_Huishou,
}
