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
            Object tAsset;
            if (sLoaded.TryGetValue(pPath, out tAsset) && Object.IsAlive(tAsset) && pType.IsInstanceOfType(tAsset)) return tAsset;
            tAsset = LoadFromFile(pPath, pType);
            if (tAsset != null) sLoaded[pPath] = tAsset;
            return tAsset;
        }

        public static T Load<T>(string pPath) where T : Object
        {
            return (T)Load(pPath, typeof(T));
        }

        private static Object LoadFromFile(string pPath, Type pType)
        {
            // the prefab/art loader comes with PrefabLoader: .prefab (JSON), .png, .wav
            string tFile = Path.Combine(ResourcesPath, pPath.Replace('/', Path.DirectorySeparatorChar)) + ".txt";
            if (pType.IsAssignableFrom(typeof(TextAsset)) && File.Exists(tFile))
            {
                return new TextAsset(Path.GetFileName(pPath), File.ReadAllBytes(tFile));
            }
            return null;
        }

        public static Object[] LoadAll(string pPath)
        {
            return LoadAll(pPath, typeof(Object));
        }

        public static Object[] LoadAll(string pPath, Type pType)
        {
            List<Object> tFound = new List<Object>();
            string tFolder = Path.Combine(ResourcesPath, (pPath ?? string.Empty).Replace('/', Path.DirectorySeparatorChar));
            if (!Directory.Exists(tFolder)) return tFound.ToArray();
            foreach (string tFile in Directory.GetFiles(tFolder, "*", SearchOption.AllDirectories))
            {
                string tRelative = tFile.Substring(ResourcesPath.Length).TrimStart(Path.DirectorySeparatorChar, '/');
                string tName = Path.Combine(Path.GetDirectoryName(tRelative), Path.GetFileNameWithoutExtension(tRelative)).Replace(Path.DirectorySeparatorChar, '/');
                Object tAsset = Load(tName, pType);
                if (tAsset != null && !tFound.Contains(tAsset)) tFound.Add(tAsset);
            }
            return tFound.ToArray();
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
            return new AsyncOperation(true);
        }
    }
}
