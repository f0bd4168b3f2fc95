/*
 * Store content made of named wedding contents of one type. It counts as obtained unless a named
 * content present in the shared table for that type is still locked, and obtaining unlocks every
 * named content found there.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStoreProductItemContentWeddingContentData : TallenorStoreProductItemContentBaseData
{
  private GameWeddingContentType mContentType;
  private string[] mContentNames;

  public GameStoreProductItemContentWeddingContentData(GameWeddingContentType pType, params string[] pNames)
  {
    mContentType = pType;
    mContentNames = pNames;
  }

  public override bool IsObtained()
  {
    // With no names there is nothing left to unlock, so the content counts as obtained.
    if (mContentNames == null || mContentNames.Length <= 0)
    {
      return true;
    }

    Dictionary<string, GameWeddingContentInfoBase> _contentInfos =
        GameData.SharedData.WeddingContentInfos(mContentType);
    // A missing or empty table also counts as obtained, because no entry can be locked.
    if (_contentInfos == null || _contentInfos.Count <= 0)
    {
      return true;
    }

    foreach (string _contentName in mContentNames)
    {
      // Names absent from the table are skipped, so they never block ownership.
      if (_contentInfos.ContainsKey(_contentName) && _contentInfos[_contentName].IsLocked)
      {
        return false;
      }
    }

    return true;
  }

  public override void Obtain(bool pIsPurchasedNew)
  {
    if (mContentNames == null || mContentNames.Length <= 0)
    {
      return;
    }

    Dictionary<string, GameWeddingContentInfoBase> _contentInfos =
        GameData.SharedData.WeddingContentInfos(mContentType);
    if (_contentInfos == null || _contentInfos.Count <= 0)
    {
      return;
    }

    foreach (string _contentName in mContentNames)
    {
      // Absent names are skipped here as well, so IsObtained and Obtain agree on which entries
      // matter.
      if (_contentInfos.ContainsKey(_contentName))
      {
        _contentInfos[_contentName].IsLocked = false;
      }
    }
  }
}
