using UnityEngine;

[System.Serializable]
public class vp_UnitType : vp_ItemType
{
	public static vp_UnitType Instance = null;

	// The engine calls OnEnable, not Start, on a ScriptableObject as it loads.
	void OnEnable()
	{
		Start();
	}

	public void Start()
	{
		// Only the first object to run Start becomes Instance; later calls leave it unchanged.
		if (Instance == null)
			Instance = this;
	}
}
