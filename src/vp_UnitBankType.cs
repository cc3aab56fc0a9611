/*
 * Serializable item data pairing a unit type with a capacity (default 10) and two flags.
 */
using UnityEngine;

[System.Serializable]
public class vp_UnitBankType : vp_ItemType
{
	[SerializeField]
	public vp_UnitType Unit;
	[SerializeField]
	public bool RemoveWhenDepleted;
	[SerializeField]
	public int Capacity = 10;
	[SerializeField]
	public bool Reloadable = true;
}
