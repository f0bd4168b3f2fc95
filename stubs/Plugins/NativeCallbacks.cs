// The plug-in stand-ins' answers that come a frame later, as a plug-in's native callbacks do
// (Unibill's store, TallenorCommonAndroid's sharing).
using System;
using System.Collections;
using UnityEngine;

internal sealed class NativeCallbacks : MonoBehaviour
{
    private static NativeCallbacks sInstance;

    /// <summary>Runs the action in the next frame, on an object kept across levels.</summary>
    public static void Later(Action pAction)
    {
        if (sInstance == null)
        {
            GameObject tGo = new GameObject("NativeCallbacks");
            DontDestroyOnLoad(tGo);
            sInstance = tGo.AddComponent<NativeCallbacks>();
        }
        sInstance.StartCoroutine(Run(pAction));
    }

    private static IEnumerator Run(Action pAction)
    {
        yield return null;
        pAction();
    }
}
