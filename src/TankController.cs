using UnityEngine;

/// <summary>
/// A tank; Standby_Check is set while it waits in standby.
/// </summary>
public class TankController : MonoBehaviour {

	public bool Standby_Check;

	bool DieCheck;

	/// <summary>
	/// As Heli.Dg: the first call kills the tank whatever Damage is, later calls count nothing.
	/// </summary>
	public void Dg(int Damage)
	{
		if (!DieCheck) 
		{
			DieCheck = true;
			Destroy (gameObject, 8);
			Game_Manager.Instance.Level_Complete ();
		}
	}
}
