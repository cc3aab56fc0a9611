/*
 * Runs one level's progress from the saved LevelNo. It places the player, activates the level's
 * first enemies, counts kills up to the level's enemy total and activates further waves on
 * request. It hands level finish and game over to UI_Manager after a two second delay.
 */
using UnityEngine;
using UnityEngine.UI;


public class Game_Manager : MonoBehaviour {

	public static Game_Manager Instance;  	
    private float deltaTime = 0.0f;
	public int EnemyKilled;
	public int GameStatus;
	[System.Serializable]
	public class EnemiesSpawner  
	{
		public GameObject[] EnemiesForWave ;

	}	
	public int i=1;
	public GameObject Player;
	public GameObject Player_Controller;
	public GameObject[] Spawn_Points;
	public GameObject[] Start_Enemies;
	public Text Total_Fps;
	public bool FinishIt;
	public int[] TotalEnemies;
	public int[] TotalWaves;
	public EnemiesSpawner[] EnemiesWaves;

	void Start () 
	{

		if (Instance == null) 
		{

			Instance = this;

	
		}

		Player = GameObject.Find ("Player");

		Player.transform.position = Spawn_Points[PlayerPrefs.GetInt ("LevelNo",0)].transform.position;	

		Start_Enemies[PlayerPrefs.GetInt ("LevelNo",0)].SetActive(true);

		// Both arrays hold one entry per level, indexed by LevelNo, so they cover levels 0 to 29.
		TotalEnemies = new int[] { 6, 6, 10, 13, 13,10,13,12,14,14,8,7,11,8,6,9,10,9,8,7,8,10,9,9,7,9,9,10,9,3 };
		TotalWaves = new int[] { 2, 2, 2, 4, 3,2,4,3,4,4,3,3,3,3,4,3,3,4,3,3,3,3,3,4,3,4,3,4,3,4 };	
		i = 0;
		if(PlayerPrefs.GetInt("Music",1)==0){

			gameObject.GetComponent<AudioSource>().Stop();

		}


	} 

    void Update()
    {



    }


	public void Level_Complete()
	{
		EnemyKilled++;
		// Every kill sets GameStatus to 1. The finish is scheduled only once the count reaches the
		// level's total, for example 6 kills on level 0.
		if (EnemyKilled >= TotalEnemies [PlayerPrefs.GetInt ("LevelNo",0)]) 
		{
			Invoke ("CallGameFinished", 2);
		}
		GameStatus = 1;	
		if (GameObject.Find ("Timers") != null) 
		{
			Destroy( GameObject.Find ("Timers"));
		}

	}
	void CallGameFinished()
	{
		UI_Manager.Instance.LevelFinsihed (1,1);
	}

	public void Call_Next_Wave()
	{
		// i counts the active wave from 0. On level 0, which has 2 waves, the first call activates
		// wave 1 and later calls do nothing.
		if (i+1 < TotalWaves [PlayerPrefs.GetInt ("LevelNo",0)]) {
			i++;
			EnemiesWaves [PlayerPrefs.GetInt ("LevelNo",0)].EnemiesForWave [i].SetActive (true);

		}
	}

	public void GameOver()
	{
		Player_Controller.SetActive (false);
		GameStatus = 2;	
		Invoke ("CallGameOver", 2);
	}
	public void SetTrigersObjects()
	{
	  
	}

	void CallGameOver()
	{
		UI_Manager.Instance.GameOver ();
		Time.timeScale = 0f;
	}


}
