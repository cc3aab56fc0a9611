using UnityEngine;

/// <summary>
/// A missile; Explosion is the blast it carries, set up by whoever fires it.
/// </summary>
public class Tank_Bullet : MonoBehaviour {

	public GameObject Explosion;
}
