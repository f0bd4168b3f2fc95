// Stand-in for UnityEngine.AssetBundle (Unity is not available here): a downloaded bundle and its
// main asset. A bundle file is written here as its main asset in the plainest form: a PNG picture
// is a Texture2D, any other file is JSON {"type": "TypeName", "name": "...", fields...}
// read with the prefab rules (PrefabLoader): a ScriptableObject with its serialized fields, a
// "GameObject" as a prefab (e.g. an NGUI atlas: a GameObject with a UIAtlas), a "Material" by its
// "shader" name. The asset's name is its "name", else the file's name.
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        private Object mMainAsset;
        private bool mUnloaded;

        private AssetBundle(Object pMainAsset)
        {
            mMainAsset = pMainAsset;
        }

        /// <summary>The bundle a downloaded file holds, or null (logged) when it holds none.</summary>
        internal static AssetBundle FromFile(byte[] pBytes, string pPath)
        {
            string tName = Path.GetFileNameWithoutExtension(pPath);
            Object tAsset;
            if (IsPng(pBytes))
            {
                Texture2D tTexture = new Texture2D(2, 2);
                tTexture.LoadImage(pBytes);
                tAsset = tTexture;
            }
            else
            {
                tAsset = ReadJsonAsset(pBytes, pPath);
            }
            if (ReferenceEquals(tAsset, null))
            {
                Debug.LogError("The asset bundle '" + pPath + "' can't be loaded: its file is neither a picture nor an asset in JSON.");
                return null;
            }
            if (string.IsNullOrEmpty(tAsset.name)) tAsset.name = tName;
            AssetBundle tBundle = new AssetBundle(tAsset);
            tBundle.name = tName;
            return tBundle;
        }

        private static bool IsPng(byte[] pBytes)
        {
            return pBytes.Length > 4 && pBytes[0] == 0x89 && pBytes[1] == (byte)'P' && pBytes[2] == (byte)'N' && pBytes[3] == (byte)'G';
        }

        private static Object ReadJsonAsset(byte[] pBytes, string pPath)
        {
            JObject tJson;
            try
            {
                tJson = JObject.Parse(Encoding.UTF8.GetString(pBytes).TrimStart('\uFEFF'));
            }
            catch (Exception)
            {
                return null;
            }
            string tTypeName = (string)tJson["type"];
            Type tType = string.IsNullOrEmpty(tTypeName) ? null : PrefabLoader.FindType(tTypeName);
            if (tType == null || !typeof(Object).IsAssignableFrom(tType)) return null;
            if (tType == typeof(Material))
            {
                Material tMaterial = new Material(Shader.Find((string)tJson["shader"]));
                tMaterial.name = (string)tJson["name"] ?? string.Empty;
                return tMaterial;
            }
            Object tAsset = (Object)PrefabLoader.ReadObject(tJson, tType == typeof(GameObject) ? tType : typeof(Object), pPath);
            // without a "name" the file's name is taken
            if (tJson["name"] == null && !ReferenceEquals(tAsset, null)) tAsset.name = string.Empty;
            return tAsset;
        }

        public Object mainAsset
        {
            get { return mUnloaded ? null : mMainAsset; }
        }

        /// <summary>
        /// Frees the bundle; with pUnloadAllLoadedObjects its main asset is destroyed too.
        /// </summary>
        public void Unload(bool pUnloadAllLoadedObjects)
        {
            if (mUnloaded) return;
            mUnloaded = true;
            if (pUnloadAllLoadedObjects && IsAlive(mMainAsset)) Engine.DestroyNow(mMainAsset);
            mMainAsset = null;
        }
    }
}
