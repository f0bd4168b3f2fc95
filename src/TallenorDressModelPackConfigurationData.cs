/*
 * Holds the locked and hidden flags of a model pack, set at construction and changeable
 * afterwards.
 */
using UnityEngine;

public class TallenorDressModelPackConfigurationData
{
	public TallenorDressModelPackConfigurationData(bool pIsLocked, bool pIsHidden)
	{
		IsLocked = pIsLocked;
		IsHidden = pIsHidden;
	}
	public bool IsLocked{set; get;}
	public bool IsHidden{set; get;}
}
