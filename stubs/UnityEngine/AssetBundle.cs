// Stand-in for UnityEngine.AssetBundle (Unity is not available here): a set of named assets and
// the main asset of a downloaded bundle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        internal Object mMainAsset;
        internal readonly Dictionary<string, Object> mAssets = new Dictionary<string, Object>();
        private bool mUnloaded;

        internal AssetBundle()
        {
        }

        internal AssetBundle(Object pMainAsset, IDictionary<string, Object> pAssets)
        {
            mMainAsset = pMainAsset;
            if (pAssets != null)
            {
                foreach (KeyValuePair<string, Object> tPair in pAssets) mAssets[tPair.Key] = tPair.Value;
            }
        }

        public Object mainAsset
        {
            get { return mUnloaded ? null : mMainAsset; }
        }

        public bool Contains(string pName)
        {
            return !mUnloaded && pName != null && mAssets.ContainsKey(pName);
        }

        public Object Load(string pName)
        {
            return Load(pName, typeof(Object));
        }

        public Object Load(string pName, Type pType)
        {
            if (mUnloaded || pName == null) return null;
            Object tAsset;
            if (!mAssets.TryGetValue(pName, out tAsset) || tAsset == null) return null;
            if (pType == null || pType.IsInstanceOfType(tAsset)) return tAsset;
            GameObject tGo = tAsset as GameObject;
            if (tGo != null && typeof(Component).IsAssignableFrom(pType)) return tGo.GetComponent(pType);
            return null;
        }

        public Object[] LoadAll()
        {
            return LoadAll(typeof(Object));
        }

        public Object[] LoadAll(Type pType)
        {
            List<Object> tFound = new List<Object>();
            if (mUnloaded) return tFound.ToArray();
            foreach (Object tAsset in mAssets.Values)
            {
                if (tAsset != null && (pType == null || pType.IsInstanceOfType(tAsset))) tFound.Add(tAsset);
            }
            return tFound.ToArray();
        }

        /// <summary>
        /// Frees the bundle; with pUnloadAllLoadedObjects the assets loaded from it are destroyed too.
        /// </summary>
        public void Unload(bool pUnloadAllLoadedObjects)
        {
            if (mUnloaded) return;
            mUnloaded = true;
            if (pUnloadAllLoadedObjects)
            {
                foreach (Object tAsset in mAssets.Values)
                {
                    if (IsAlive(tAsset)) Engine.DestroyNow(tAsset);
                }
                if (IsAlive(mMainAsset) && !mAssets.ContainsValue(mMainAsset)) Engine.DestroyNow(mMainAsset);
            }
            mAssets.Clear();
            mMainAsset = null;
        }
    }
}
