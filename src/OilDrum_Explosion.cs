/*
 * Triggers a drum explosion when Explode is called: it spawns the explosion prefab, hides the
 * drum's mesh and starts the Kill_All coroutine. After 0.3 seconds, each "EnemyBody" object within
 * 8 units is handled by name. Tanks take 50 damage only in standby, "Heli" takes 50, and the
 * others die and are marked Exploded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OilDrum_Explosion : MonoBehaviour {

public GameObject Explosion;
    public GameObject[] Enemies;
    /// <summary>
    /// Set by Explode so Update refreshes Enemies each frame, keeping the list current when
    /// Kill_All reads it after its delay.
    /// </summary>
    bool E_Check;

// Use this for initialization
void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (E_Check)
        {
            Enemies = GameObject.FindGameObjectsWithTag("EnemyBody");
        }
	}

    public void Explode()
    {
        E_Check = true;
        Instantiate(Explosion, transform.position, Quaternion.identity);
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        StartCoroutine(Kill_All());
    }

    public IEnumerator Kill_All()
    {
        yield return new WaitForSeconds(0.3f);
        if(Enemies != null)
        {
        foreach (GameObject Enemy in Enemies)
        {
            // Strict comparison, so an enemy 7.9 units away is hit and one exactly 8 away is not.
            if(Vector3.Distance(gameObject.transform.position, Enemy.transform.position) < 8)
            {
                if(Enemy.gameObject.name == "JS 122" || Enemy.gameObject.name == "T-90")
                {
                     if(Enemy.GetComponent<TankController>().Standby_Check == true)
                    {
                    Enemy.GetComponent<TankController>().Dg(50);
                    }
                }
                else if(Enemy.gameObject.name == "Heli")
                {
                    Enemy.GetComponent<Heli>().Dg(50);
                }
                else
                {
                Enemy.GetComponent<Enemy_Controller>().Die();
                Enemy.GetComponent<Enemy_Controller>().Exploded = true;
                }
            }
        }
        }
        // The drum is removed one second after the damage pass, about 1.3 seconds after Explode.
        Destroy(gameObject, 1);
    }
}
