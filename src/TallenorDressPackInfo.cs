/*
 * Serializable data describing dress packs. A global index keeps a base URL and an item list for
 * each pack kind, plus category settings. Per-pack descriptions cover style, skin and model items.
 * Style items name a model pack and a model item; model items reference assets and materials.
 * Materials split their properties into a common set and one set per skin name. The ToString
 * overrides build multi-line text, and the model pack info collects the distinct textures, model
 * assets and shaders its items need.
 */
using UnityEngine;
using System.Collections.Generic;

//global info ---
public class TallenorDressGlobalInfo : ScriptableObject
{
	public string stylePackBaseUrl;
	public TallenorDressGlobalItemInfo[] stylePackInfos;
	
	public string modelPackBaseUrl;
	public TallenorDressGlobalItemInfo[] modelPackInfos;
	
	public string skinPackBaseUrl;
	public TallenorDressGlobalItemInfo[] skinPackInfos;
	
	public string bgBaseUrl;
	public TallenorDressGlobalItemInfo[] bgInfos;
	
	public TallenorDressGlobalCatetoryInfo[] categoryInfos;
	
	public override string ToString()
	{
		// Each section header is appended even when its array is null; only the entry lines are
		// skipped.
		string ginfo = "[DressGlobalInfo]: \n";
		ginfo += "style pack infos ----------------\nbase url: " + stylePackBaseUrl + "\n";
		if(stylePackInfos != null)
		{
			foreach(TallenorDressGlobalItemInfo info in stylePackInfos)
				ginfo += info.ToString() + "\n";
		}
		ginfo += "asset pack infos ------------------\nbase url: " + modelPackBaseUrl + "\n";
		if(modelPackInfos != null)
		{
			foreach(TallenorDressGlobalItemInfo info in modelPackInfos)
				ginfo += info + "\n";
		}
		ginfo += "skin pack infos ------------------\nbase url: " + skinPackBaseUrl + "\n";
		if(skinPackInfos != null)
		{
			foreach(TallenorDressGlobalItemInfo info in skinPackInfos)
				ginfo += info + "\n";
		}
		ginfo += "bg infos ------------------\nbase url: " + bgBaseUrl + "\n";
		if(bgInfos != null)
		{
			foreach(TallenorDressGlobalItemInfo info in bgInfos)
				ginfo += info + "\n";
		}
		ginfo += "category infos ------------------\n";
		if(categoryInfos != null)
		{
			foreach(TallenorDressGlobalCatetoryInfo info in categoryInfos)
				ginfo += info + "\n";
		}
		return ginfo;
	}
}

/// <summary>
/// One entry of the global index. ToString prints name, id, version and path, but not embedded.
/// </summary>
[System.Serializable]
public class TallenorDressGlobalItemInfo
{
	public int id;
	public string name;
	public int version;
	public string path;
	public bool embedded;
	public override string ToString()
	{
		return "[DressGlobalItemInfo]: name-[" + name + "], id-[" + id + "], ver-[" + version+ "], path-[" + path + "]";
	}
}

/// <summary>
/// Per-category view settings: a focus position, scale and angle, and specific animation names.
/// ToString prints only name, weight and isOptional.
/// </summary>
[System.Serializable]
public class TallenorDressGlobalCatetoryInfo
{
	public string name;
	public int weight;
	public Vector3 focusPos;
	public float focusScale;
	public float focusAngle;
	public string[] specAnims;
	public bool isOptional;
	public override string ToString()
	{
		return "[DressGlobalCatetoryInfo]: name-[" + name + "], weight-[" + weight + "], isOptional-[" + isOptional + "]";
	}
}
//pack infos
public abstract class TallenorDressIconPackInfo: ScriptableObject
{
	/// <summary>
	/// The "icon atlases" header is written only when this array is non-null.
	/// </summary>
	public string[] iconAtlases;
	
	public override string ToString()
	{
		string str = "[DressIconPackInfo]:\n";
		if(iconAtlases != null)
		{
			str += "icon atlases: ---------------------\n";	
			foreach(string info in iconAtlases)
				str += info + "\n";
		}
		return str;
	}
}

[System.Serializable]
public abstract class TallenorDressIconItemInfo
{
	public string icon;
	public string iconInUiAtlas;
	public bool isBasic;
	public override string ToString()
	{
		return "[DressIconItemInfo]: icon-[" + icon + "], in_uiatlas-[" + iconInUiAtlas + "], isBasic-[" + isBasic + "]";
	}
}

public class TallenorDressModelPackInfo : ScriptableObject
{
	public TallenorDressModelItemInfo[] items;
	public TallenorDressModelAssetInfo[] assets;
	
	public override string ToString()
	{
		string str = "[DressAssetPackInfo]\n";
		if(items != null)
		{
			foreach(TallenorDressModelItemInfo item in items)
				str += item + "\n";
		}
		if(assets != null)
		{
			foreach(TallenorDressModelAssetInfo asset in assets)
				str += asset + "\n";
		}
		return str;
	}
	
	/// <summary>
	/// Gathers texture names from each item's common property set and from every per-skin set.
	/// Duplicates are dropped with List.Contains, keeping first-seen order. items and each item's
	/// materialInfo must be non-null. Example: common textures {a,b} and skin textures {b,c} give
	/// [a,b,c].
	/// </summary>
	public List<string> GetAllNeededTextures()
	{
		List<string> textures = new List<string>();
		foreach(TallenorDressModelItemInfo item in items)
		{
			if(item.materialInfo.commonPropertyInfo != null)
			{
				string[] tnames = item.materialInfo.commonPropertyInfo.textures;
				if(tnames != null)
				{
					foreach(string tname in tnames)
						if(!textures.Contains(tname)) textures.Add(tname);
				}
			}
			if(item.materialInfo.skinPropertyInfos != null)
			{
				// Each per-skin set must have a non-null textures array.
				foreach(TallenorDressMaterialPropertyInfo info in item.materialInfo.skinPropertyInfos)
					foreach(string tname in info.textures)
						if(!textures.Contains(tname)) textures.Add(tname);
			}
		}
		return textures;
	}
	
	/// <summary>
	/// Groups assets by the file that holds them: the outer key is inFile, and the inner map goes
	/// from model to asset name. Within one file the first asset for a model wins. Example: assets
	/// (n1,m,f) and (n2,m,f) give {f:{m:n1}}.
	/// </summary>
	public Dictionary<string, Dictionary<string, string>> GetAllNeededModelAssets()
	{
		Dictionary<string, Dictionary<string, string>> modelAssets = new Dictionary<string, Dictionary<string, string>>();
		foreach(TallenorDressModelAssetInfo asset in assets)
		{
			Dictionary<string, string> amodels = null;
			if(modelAssets.ContainsKey(asset.inFile))
			{
				amodels = modelAssets[asset.inFile];
			}
			else
			{
				amodels = new Dictionary<string, string>();
				modelAssets.Add(asset.inFile, amodels);
			}
			
			if(!amodels.ContainsKey(asset.model))
				amodels.Add(asset.model, asset.name);
		}
		return modelAssets;
	}
	
	/// <summary>
	/// Returns distinct shader names in item order, one entry per name.
	/// </summary>
	public List<string> GetAllNeededShaders()
	{
		List<string> shaders = new List<string>();
		foreach(TallenorDressModelItemInfo item in items)
			if(!shaders.Contains(item.materialInfo.shaderName))
				shaders.Add(item.materialInfo.shaderName);
		return shaders;
	}
}

[System.Serializable]
public class TallenorDressModelItemInfo
{
	public string name;
	public string assetName;
	public TallenorDressMaterialInfo materialInfo;
	public override string ToString()
	{
		return "[DressAssetItemInfo]: name-[" + name + "], model_name-[" + assetName + "], material-[" + materialInfo + "]";
	}
}

[System.Serializable]
public class TallenorDressModelAssetInfo
{
	public string name;
	public string model;
	public string inFile; 
	public int slotMaskCode;
	/// <summary>
	/// Offsets and OffsetLinkAsset are read as parallel arrays in ToString. Entry i of one goes
	/// with entry i of the other, so Offsets must be at least as long.
	/// </summary>
	public Vector4[] Offsets;
	public string[] OffsetLinkAsset;
	/// <summary>
	/// ToString reads indices 0 to 31, so this array must hold at least 32 entries.
	/// </summary>
	public byte[] slotLayerMaskCodes = new byte[32];
	
	public override string ToString()
	{
		string str = "[DressAssetModelInfo]: name - " + name + ", model - " + model + ", in file - " + inFile + "\n";
		str += "slot: " + slotMaskCode + "\n";
		int i;
		for (i=0; i<32; i++)
		{
			// Only nonzero layer codes are printed, each as "index: value".
			if(slotLayerMaskCodes[i] != 0)
				str += i + ": " + slotLayerMaskCodes[i] + ", ";
		}	

		if(OffsetLinkAsset != null)
		{
			str += "\noffset: "+OffsetLinkAsset.Length+" \n";
			for(i=0; i<OffsetLinkAsset.Length; i++)
			{
				str += OffsetLinkAsset[i] + ": " + Offsets[i];
			}
		}
		return str;
	}
}


[System.Serializable]
public class TallenorDressMaterialInfo
{
	public string shaderName;
	public TallenorDressMaterialPropertyInfo commonPropertyInfo;
	/// <summary>
	/// skinNames and skinPropertyInfos are parallel arrays read by the same index. Style category
	/// data searches skinNames to decide whether a skin belongs to a model item.
	/// </summary>
	public string[] skinNames;
	public TallenorDressMaterialPropertyInfo[] skinPropertyInfos;
	
	public override string ToString()
	{
		string str = "[DressMaterialInfo]: \n";
		str += "shader : " + shaderName + "\n";
		str += "common: " + commonPropertyInfo + "\n";
		if(skinNames != null)
		{
			for(int i=0; i<skinNames.Length; i++)
				str += skinNames[i] + ": " + skinPropertyInfos[i];
		}
		return str;
	}
}

[System.Serializable]
public class TallenorDressMaterialPropertyInfo{
	/// <summary>
	/// Parallel arrays: texturePropertys[i] goes with textures[i] and aniso level
	/// textureAnisoLevels[i]. Colors and floats pair the same way with their value arrays, and
	/// ToString indexes them together.
	/// </summary>
	public string[] texturePropertys;
	public string[] textures;
	public int[] textureAnisoLevels;
	public string[] colorePropertys;
	public Color32[] coloreValues;//rgba
	public string[] floatPropertys;
	public float[] floatValues;
	
	public override string ToString()
	{
		string str = "[DressMaterialPropertyInfo]: \n";
		if(texturePropertys != null)
		{
			str += "textures: -------------------\n";
			for(int i=0; i<texturePropertys.Length; i++)
				str += texturePropertys[i] + " = " + textures[i] + "(" + textureAnisoLevels[i] + "),";
		}
		if(colorePropertys != null)
		{
			str += "colors: -------------------\n";
			for(int i=0; i<colorePropertys.Length; i++)
				str += colorePropertys[i] + " = " + coloreValues[i] + ",";
		}
		if(floatPropertys != null)
		{
			str += "floats: -------------------\n";
			for(int i=0; i<floatPropertys.Length; i++)
				str += floatPropertys[i] + " = " + floatValues[i] + ",";
		}
		return str;
	}
}

public class TallenorDressSkinPackInfo : TallenorDressIconPackInfo
{
	public TallenorDressSkinItemInfo[] items;
	
	public override string ToString()
	{
		string str = "[DressSkinPackInfo]:\n base: " + base.ToString();
		if(items != null)
		{
			str += "items: ---------------------\n";	
			foreach(TallenorDressSkinItemInfo info in items)
				str += info + "\n";
		}
		
		return str;
	}
}
[System.Serializable]
public class TallenorDressSkinItemInfo: TallenorDressIconItemInfo
{
	/// <summary>
	/// Style category data matches this name against a material's skinNames.
	/// </summary>
	public string name;
	
	public override string ToString()
	{
		return "[DressSkinItemInfo]: \n + base: " + base.ToString() + "\nname-[" + name + "]";
	}
}

public class TallenorDressStylePackInfo : TallenorDressIconPackInfo
{
	public TallenorDressStyleItemInfo[] items;
	public string[] prioBgs;
	public string[] modelPacks;
	public byte[] itemNewFlags;
	
	public override string ToString()
	{
		string str = "[DressStylePackInfo]:\n base: " + base.ToString();
		if(items != null)
		{
			str += "items: ---------------------\n";	
			foreach(TallenorDressStyleItemInfo info in items)
				str += info + "\n";
		}
		
		if(prioBgs != null)
		{
			str += "prio bgs: ---------------------\n";	
			foreach(string info in prioBgs)
				str += info + "\n";
		}
		
		
		if(modelPacks != null)
		{
			str += "model packs: ---------------------\n";	
			foreach(string info in modelPacks)
				str += info + "\n";
		}
		return str;
	}
}
[System.Serializable]
public class TallenorDressStyleItemInfo: TallenorDressIconItemInfo
{
	public int id;
	public string category;
	public string modelPack;
	/// <summary>
	/// Suit data prints this value for each style item in its log text.
	/// </summary>
	public string modelItem;
	public string[] inSuits;
	
	public string[] specAnims;
	public string addiAnim;
	
	public override string ToString()
	{
		return "[DressStyleItemInfo]: \n + base: " + base.ToString() + "\nid-[" + id + "], category-[" + category + "], model_pack-[" + modelPack + "], asset_item-[" + modelItem + "]";
	}
}
