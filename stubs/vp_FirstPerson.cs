// Stand-in for the outside first-person library's classes that the scripts use, not that library.
using UnityEngine;

/// <summary>An explosion effect; the scripts only switch it on and off.</summary>
public class vp_Explosion : MonoBehaviour { }

/// <summary>Keeps the player's health.</summary>
public class vp_FPPlayerDamageHandler : MonoBehaviour
{
	public float CurrentHealth = 10;

	public void Damage(float damage)
	{
		CurrentHealth -= damage;
	}
}
