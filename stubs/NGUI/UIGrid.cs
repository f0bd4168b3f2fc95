// Stand-in for NGUI's UIGrid (NGUI is not available here): lays its children out in cells of a
// fixed size, in rows (or columns) of maxPerLine, sorted as asked, on Start and when repositionNow is set.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public delegate void OnReposition();

    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
        Custom,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;

    public OnReposition onReposition;
    public Comparison<Transform> onCustomSort;

    protected bool mReposition = false;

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

    protected virtual void Start()
    {
        Reposition();
        enabled = false;
    }

    protected virtual void Update()
    {
        if (mReposition) Reposition();
        enabled = false;
    }

    public static int SortByName(Transform pA, Transform pB)
    {
        return string.Compare(pA.name, pB.name);
    }

    public static int SortHorizontal(Transform pA, Transform pB)
    {
        return pA.localPosition.x.CompareTo(pB.localPosition.x);
    }

    public static int SortVertical(Transform pA, Transform pB)
    {
        return pB.localPosition.y.CompareTo(pA.localPosition.y);
    }

    protected virtual void Sort(List<Transform> pList)
    {
        if (onCustomSort != null) pList.Sort(onCustomSort);
    }

    /// <summary>The children that take a cell, in their order.</summary>
    public List<Transform> GetChildList()
    {
        Transform tTrans = transform;
        List<Transform> tList = new List<Transform>();
        for (int i = 0; i < tTrans.childCount; ++i)
        {
            Transform tChild = tTrans.GetChild(i);
            if (tChild != null && (!hideInactive || NGUITools.GetActive(tChild.gameObject))) tList.Add(tChild);
        }
        switch (sorting)
        {
            case Sorting.Alphabetic: StableSort(tList, SortByName); break;
            case Sorting.Horizontal: StableSort(tList, SortHorizontal); break;
            case Sorting.Vertical: StableSort(tList, SortVertical); break;
            case Sorting.Custom: Sort(tList); break;
        }
        return tList;
    }

    private static void StableSort(List<Transform> pList, Comparison<Transform> pComparison)
    {
        List<Transform> tOriginal = new List<Transform>(pList);
        pList.Sort(delegate(Transform pA, Transform pB)
        {
            int tResult = pComparison(pA, pB);
            return tResult != 0 ? tResult : tOriginal.IndexOf(pA).CompareTo(tOriginal.IndexOf(pB));
        });
    }

    /// <summary>Puts each child in its cell: cellWidth to the right and cellHeight down per step.</summary>
    public virtual void Reposition()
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
        if (onReposition != null) onReposition();
    }
}
