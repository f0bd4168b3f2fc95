using UnityEngine;

/// <summary>
/// Where the dress bundles lie, relative to the embedded asset root
/// (TallenorPlatformSpecialSettings.AssetEmbeddedRootUrl) or a remote base url, and the extensions
/// of their files. Each extension has a single dot, since the bundle classes strip it with
/// Path.GetFileNameWithoutExtension.
/// </summary>
public class TallenorDressAssetHelper
{
    // directories
    public const string DressBundleInfoDirectory = "dress/info/";
    public const string DressBundleStylePackDirectory = "dress/style/";
    public const string DressBundleSkinPackDirectory = "dress/skin/";
    public const string DressBundleModelPackDirectory = "dress/model/";
    public const string DressBundleBackgroundDirectory = "dress/bg/";

    // the global info: DressBundleInfoDirectory + DressBundleInfoName + DressBundleInfoExtension
    public const string DressBundleInfoName = "dress_global";

    // extensions
    public const string DressBundleInfoExtension = ".info";
    public const string DressBundleModelExtension = ".model";
    public const string DressBundleMaterialExtension = ".mat";
    public const string DressBundleTextureExtension = ".tex";
    public const string DressBundleUiAtlasExtension = ".atlas";
}
