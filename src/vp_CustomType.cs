using UnityEngine;

/// <summary>
/// this is an example for how to extend the default types of the weapon handler or the player inventory
/// with custom variables and logic.
/// </summary>
[System.Serializable]
public class vp_CustomType : vp_ItemType
{
	/// <summary>
	/// These fields are serialized with the base item fields, so they appear in the item asset.
	/// </summary>
	public bool Variable1 = false;
	public float Variable2 = 100f;
}
