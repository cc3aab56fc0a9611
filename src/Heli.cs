/*
 * Drives an enemy helicopter that flies to a Destination object, then hovers, turning toward the
 * player and firing missiles on a timer until it is hit. Start finds the player objects by name.
 * Update handles movement and starts the firing chain once. Dg is the damage entry and calls Die,
 * which stops the coroutines, breaks the model into physics pieces and reports a kill to
 * Game_Manager.
 */
using UnityEngine;
using System.Collections;

public class Heli : MonoBehaviour {


public GameObject Player;
	public GameObject Player_Body;
	public GameObject PlayerHeliPos;
	public GameObject HeliBullet;
	public GameObject HeliBulletPos;
	public GameObject HeliMuzzle;
	public GameObject HeliMissile;
	public GameObject Destination;
	public GameObject[] EnemyParts;
	public GameObject[] Fire;

	int num;

	int T_Num = 3;

	int Heli_Life = 50;

	bool Fire_Check;

	int Turn=2;

	public AudioClip MG_Sound;
	public AudioClip C_Sound;


	Quaternion _lookRotation;
	Vector3 _direction;
	// Use this for initialization
	void Start () 
	{
		Player = GameObject.Find ("PlayerBody");

		Player_Body = GameObject.Find ("PlayerBody_Medium");

		PlayerHeliPos = GameObject.Find ("Gun_Pos");
	}

	// Update is called once per frame
	void Update () 
	{
		// Moves at 5 units per second until it is within 2 units of Destination. Once Fire_Check
		// is set, it never flies again, even if Destination moves.
		if (Vector3.Distance (gameObject.transform.position, Destination.transform.position) > 2 && !Fire_Check) 
			{
				transform.Translate (Vector3.forward * Time.deltaTime * 5);
				transform.LookAt (Destination.transform.position);

			}
		else 
			{

			if (!Fire_Check) {
			StartCoroutine (LetThem_Fire ());

			Fire_Check = true;
			}

			_direction = (Player_Body.transform.position - transform.position).normalized;
			_lookRotation = Quaternion.LookRotation(_direction);
			transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * 1.5f);
			 	
			}

		// Turn starts at 2 and is not changed in this class, so neither sideways drift runs.
		if(Turn==1)
		{
			gameObject.transform.Translate (Vector3.left * Time.deltaTime *.25f);
		}
		else if(Turn==0)
		{
			gameObject.transform.Translate (Vector3.right * Time.deltaTime *.25f);
		} 	

	}


	public IEnumerator Heli_MissileFire()
	{

			yield return new WaitForSeconds (5.5f);

			HeliMuzzle.SetActive (false);
			GetComponent <AudioSource>().PlayOneShot (C_Sound);
			GameObject T = (GameObject)Instantiate (HeliMissile, new Vector3(HeliBulletPos.transform.position.x,HeliBulletPos.transform.position.y,HeliBulletPos.transform.position.z) , transform.rotation);

			T.GetComponent<Tank_Bullet> ().Explosion.GetComponent<vp_Explosion> ().enabled = true;
			T.GetComponent<Tank_Bullet> ().Explosion.GetComponent<UnityStandardAssets.Effects.ExplosionPhysicsForce>().enabled = false;

			T.transform.LookAt (Player.transform.position);
			T.name = "Bomb";


	
		// Restarting itself makes a missile fire every 5.5 seconds until StopAllCoroutines runs in
		// Die.
		StartCoroutine (Heli_MissileFire ());
	
	}

	public IEnumerator Heli_Fire()
	{

		yield return new WaitForSeconds (.05f);

		HeliMuzzle.SetActive (true);

		GetComponent <AudioSource>().PlayOneShot (MG_Sound);

		yield return new WaitForSeconds (.05f);

		HeliMuzzle.SetActive (false);

		GameObject T = (GameObject)Instantiate (HeliBullet, new Vector3(HeliBulletPos.transform.position.x,HeliBulletPos.transform.position.y,HeliBulletPos.transform.position.z) , transform.rotation);
		T.transform.LookAt (Player.transform.position);

		StartCoroutine (Heli_Fire ());

	}

	public IEnumerator LetThem_Fire()
	{
		// The int overload excludes the maximum, so the missile chain starts after 4 or 5 seconds
		// and then adds its own 5.5 second wait.
		yield return new WaitForSeconds (Random.Range (4, 6));
		StartCoroutine (Heli_MissileFire ());
	}

	bool DieCheck;

	/// <summary>
	/// Damage is ignored: the first call kills the helicopter, and DieCheck makes every later call
	/// do nothing.
	/// </summary>
	public void Dg(int Damage)
	{
		if (!DieCheck) 
		{
			Die ();

			GetComponent <AudioSource>().Stop();

			DieCheck = true;
		}
	}


	public void Die()
	{
		StopAllCoroutines ();
		gameObject.GetComponent <Heli> ().enabled = false;
		DestroyThisHeli ();
		Destroy (gameObject,8);

		Game_Manager.Instance.Level_Complete ();
	}


	public void DestroyThisHeli()
	{

		for (int i = 0; i <= EnemyParts.Length - 1; i++) 
		{

			EnemyParts [i].transform.parent = null;
			
			EnemyParts[i].AddComponent <Rigidbody> ();

			// Fire effects switch on for any part not named Default. Rotor parts get a Rigidbody
			// but no collider, and all other parts get a collider and a heavy, high-drag body.
			if (EnemyParts [i].name != "Default") 
			{
				Fire [0].SetActive (true);
				Fire [1].SetActive (true);
				}



			if (EnemyParts [i].name != "rotor" && EnemyParts [i].name != "tail_rotor") 
			{
				EnemyParts [i].AddComponent <BoxCollider> ();
				EnemyParts [i].GetComponent<Rigidbody> ().mass = 600;
				EnemyParts [i].GetComponent<Rigidbody> ().drag = 2.5f;
			}



			

		}



	}

}
