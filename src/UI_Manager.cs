using UnityEngine;

/// <summary>
/// Shows the level's end screens: the level finished panel and the game over panel.
/// </summary>
public class UI_Manager : MonoBehaviour {

	public static UI_Manager Instance;
	public GameObject Level_Finished_Panel;
	public GameObject GameOver_Panel;

	void Start () 
	{
		if (Instance == null) 
		{
			Instance = this;
		}
	}

	public void LevelFinsihed(int First, int Second)
	{
		Level_Finished_Panel.SetActive (true);
	}

	public void GameOver()
	{
		GameOver_Panel.SetActive (true);
	}
}
