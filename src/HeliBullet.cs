/*
 * Moves a helicopter bullet forward at 70 units per second, removes it after 2.5 seconds, and
 * deals 0.5 damage when it hits the object named Player.
 */
using UnityEngine;

public class HeliBullet : MonoBehaviour 
{
	public GameObject Bullethit_Effect;
	public GameObject Player;
	// Use this for initialization
	void Start () 
	{
		Player = GameObject.Find ("Player");
		Destroy (gameObject, 2.5f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		gameObject.transform.Translate (Vector3.forward * 70 * Time.deltaTime);
	}


	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.name == "Player") 
		{
			Player.GetComponent<vp_FPPlayerDamageHandler> ().Damage (0.5f);
		}

		// Only when both the hit object and its root are tagged Tank does the bullet survive the
		// collision without spawning an effect.
		if(collision.gameObject.tag!= "Tank" || collision.gameObject.transform.root.tag != "Tank")
		{
		Instantiate (Bullethit_Effect, transform.position, Quaternion.identity);
		Destroy (gameObject);
		}
	}



}
