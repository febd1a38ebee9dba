/*
 * Spawns the current level's prefab at the origin, sets the level label, and briefly shows
 * tutorial text on level 1.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public GameObject[] Levels;
	public UILabel levelNo;
	public GameObject tutorialText;

	// Use this for initialization
	void Start () {
	
	}
	
	public void initLevel () {

		// Levels[0] holds level 1, so CURRENT_LEVEL must run from 1 to Levels.Length.
		Instantiate (Levels [Constants.CURRENT_LEVEL-1],new Vector3(0,0,0), Quaternion.Euler(0,0,0));
		levelNo.text = "Level "+Constants.CURRENT_LEVEL;

		if (Constants.CURRENT_LEVEL < 2) {
			tutorialText.SetActive (true);
			Invoke ("hideTutorialText", 5f);

		}
				
	}
	void hideTutorialText()
	{
		tutorialText.SetActive (false);
	}
}
