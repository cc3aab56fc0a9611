using UnityEngine;

/// <summary>
/// A soldier; Exploded is set when an explosion killed it.
/// </summary>
public class Enemy_Controller : MonoBehaviour {

	public bool Exploded;

	bool DieCheck;

	public void Die()
	{
		if (!DieCheck) 
		{
			DieCheck = true;
			Destroy (gameObject, 5);
			Game_Manager.Instance.Level_Complete ();
		}
	}
}
