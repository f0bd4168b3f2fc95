// Stand-in for UnityEngine.Resources (Unity is not available here): assets by name from
// Assets/Resources, the same object for the same name until it is unloaded.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

        /// <summary>The folder that Load reads: Assets/Resources of the project.</summary>
        internal static string ResourcesPath
        {
            get { return Path.Combine(Path.Combine(Application.ProjectRoot, "Assets"), "Resources"); }
        }

        public static Object Load(string pPath)
        {
            return Load(pPath, typeof(Object));
        }

        public static Object Load(string pPath, Type pType)
        {
            if (string.IsNullOrEmpty(pPath)) return null;
            if (pType == null) pType = typeof(Object);
            bool tWantsComponent = typeof(Component).IsAssignableFrom(pType);
            string tKey = pPath + "|" + (tWantsComponent ? typeof(GameObject) : pType).Name;
            Object tAsset;
            if (!sLoaded.TryGetValue(tKey, out tAsset) || !Object.IsAlive(tAsset))
            {
                tAsset = LoadFromFile(pPath, tWantsComponent ? typeof(GameObject) : pType);
                if (tAsset == null) return null;
                sLoaded[tKey] = tAsset;
            }
            if (tWantsComponent) return ((GameObject)tAsset).GetComponent(pType);
            return pType.IsInstanceOfType(tAsset) ? tAsset : null;
        }

        /// <summary>
        /// The file of that name whose kind fits the type: .prefab (JSON, see PrefabLoader) for a
        /// GameObject, .png for a texture, .wav for a sound, .txt for a TextAsset.
        /// </summary>
        private static Object LoadFromFile(string pPath, Type pType)
        {
            string tBase = Path.Combine(ResourcesPath, pPath.Replace('/', Path.DirectorySeparatorChar));
            string tName = Path.GetFileName(pPath);
            if (pType.IsAssignableFrom(typeof(GameObject)) && File.Exists(tBase + ".prefab"))
            {
                return PrefabLoader.Load(tBase + ".prefab", tName);
            }
            if (pType.IsAssignableFrom(typeof(Texture2D)) && File.Exists(tBase + ".png"))
            {
                return Texture2D.FromPngFile(tBase + ".png", tName);
            }
            if (pType.IsAssignableFrom(typeof(AudioClip)) && File.Exists(tBase + ".wav"))
            {
                return AudioClip.FromWavFile(tBase + ".wav", tName);
            }
            if (pType.IsAssignableFrom(typeof(TextAsset)) && File.Exists(tBase + ".txt"))
            {
                return new TextAsset(tName, File.ReadAllBytes(tBase + ".txt"));
            }
            return null;
        }

        /// <summary>Frees an asset loaded from Resources; the next Load makes it anew.</summary>
        public static void UnloadAsset(Object pAsset)
        {
            if (ReferenceEquals(pAsset, null)) return;
            if (pAsset is GameObject || pAsset is Component)
            {
                Debug.LogError("UnloadAsset may only be used on individual assets and can not be used on GameObject's / Components or AssetBundles");
                return;
            }
            foreach (KeyValuePair<string, Object> tPair in new List<KeyValuePair<string, Object>>(sLoaded))
            {
                if (ReferenceEquals(tPair.Value, pAsset)) sLoaded.Remove(tPair.Key);
            }
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }
}
