// Stand-in for NGUI's UIGrid (NGUI is not available here): lays its active children out in cells of
// a fixed size, in rows (or columns) of maxPerLine, by name if asked, on Start and when repositionNow
// is set.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    private bool mReposition = false;

    /// <summary>Lays the children out again in the next Update.</summary>
    public bool repositionNow
    {
        set
        {
            if (!value) return;
            mReposition = true;
            enabled = true;
        }
    }

    void Start()
    {
        Reposition();
        enabled = false;
    }

    void Update()
    {
        if (mReposition) Reposition();
        enabled = false;
    }

    /// <summary>The active children, in their order (by name, keeping that order for equal names, if sorted).</summary>
    private List<Transform> GetChildList()
    {
        Transform tTrans = transform;
        List<Transform> tList = new List<Transform>();
        for (int i = 0; i < tTrans.childCount; ++i)
        {
            Transform tChild = tTrans.GetChild(i);
            if (tChild != null && NGUITools.GetActive(tChild.gameObject)) tList.Add(tChild);
        }
        if (sorting == Sorting.Alphabetic)
        {
            List<Transform> tOriginal = new List<Transform>(tList);
            tList.Sort(delegate(Transform pA, Transform pB)
            {
                int tResult = string.Compare(pA.name, pB.name);
                return tResult != 0 ? tResult : tOriginal.IndexOf(pA).CompareTo(tOriginal.IndexOf(pB));
            });
        }
        return tList;
    }

    /// <summary>Puts each child in its cell: cellWidth to the right and cellHeight down per step.</summary>
    private void Reposition()
    {
        mReposition = false;
        int tX = 0;
        int tY = 0;
        foreach (Transform tChild in GetChildList())
        {
            float tDepth = tChild.localPosition.z;
            tChild.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * tX, -cellHeight * tY, tDepth)
                : new Vector3(cellWidth * tY, -cellHeight * tX, tDepth);
            if (++tX >= maxPerLine && maxPerLine > 0)
            {
                tX = 0;
                ++tY;
            }
        }
    }
}
