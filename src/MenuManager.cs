/*
 * Runs the menu state machine. The five constants are state ids and also indexes into MenusList,
 * and CURRENT_STATE is static so other scripts can read it. setNextMenu records the state, shows
 * only the matching menu, runs that state's entry work and then always unpauses. Pausing sets
 * Time.timeScale to 0 and shows the pause menu. It can come from the pause button, from Escape
 * during play, or from the app being backgrounded.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
		
	public const int MAIN_MENU = 0;
	public const int LEVEL_SELECTION_MENU = 1;
	public const int GAME_PLAY = 2;
	public const int LEVEL_COMPLETE = 3;
	public const int LEVEL_FAIL = 4;


		public GameObject[] MenusList;
		public GameObject player;
		public GameObject gameManager;
		public GameObject pauseMenu;

		public static int CURRENT_STATE = MAIN_MENU;
	// Use this for initialization
	void Start () {
			CURRENT_STATE = MAIN_MENU;
			MenusList [CURRENT_STATE].SetActive (true);
		
	}
	public void PauseGame(bool isPause)
	{
			if(isPause)
			{
					Time.timeScale = 0;
					pauseMenu.SetActive (isPause);
			}
			else
			{
					Time.timeScale = 1;
					pauseMenu.SetActive(isPause);
				
			}
	}
	
	public void setNextMenu (int state) {

		CURRENT_STATE = state;
		switchOffOnAllMenus ();
		switch (state) {
			case LEVEL_COMPLETE:
				// Unlocks the next level only when the finished level is the highest unlocked one,
				// so replaying an older level changes nothing. For example, with max 4, finishing
				// level 4 stores 5, while finishing level 2 stores nothing.
				if(PlayerPrefManager.GetMaxLevelNumber() == Constants.CURRENT_LEVEL){
					PlayerPrefManager.SetMaxLevelNumber(PlayerPrefManager.GetMaxLevelNumber()+1);
				}
				Constants.PlaySound(Constants.sounds.GAME_COMPLETE.GetHashCode());
				break;
			case LEVEL_FAIL:
				CleareAsset();
				Constants.PlaySound(Constants.sounds.GAME_FAIL.GetHashCode());
				break;
			case MAIN_MENU:
				CleareAsset();
				break;
			case LEVEL_SELECTION_MENU:
				break;
			case GAME_PLAY:
				// The previous level is destroyed before the new one is built, so only one object
				// tagged LevelManager exists during play.
				CleareAsset();
				player.SetActive (true);

				gameManager.SetActive (true);
				gameManager.GetComponent<GameManager> ().initLevel ();
				Constants.IS_COLLIDED = false;
				Constants.IS_GAME_STARTED = true;
				break;
		}
		PauseGame (false);
	}
		public void CleareAsset(){
		player.SetActive (false);

		GameObject previousLevelArt = GameObject.FindGameObjectWithTag ("LevelManager");
		if (previousLevelArt) {
			Destroy (previousLevelArt);
		}
				}
		void OnApplicationPause(bool isPause)
		{
		if(isPause && CURRENT_STATE == GAME_PLAY)
		{
			PauseGame (true);


		}
		}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			switch(CURRENT_STATE)
			{
			case MAIN_MENU :
					Application.Quit();
				break;
			case LEVEL_SELECTION_MENU :
					setNextMenu(MAIN_MENU);
				break;
			case GAME_PLAY :
					PauseGame(true);
				break;
			}
		}
	}
	private void switchOffOnAllMenus()
	{
		for (int i=0;i<MenusList.Length;i++) {
				
				if (CURRENT_STATE == i)
					MenusList [i].SetActive (true);
				else
					MenusList [i].SetActive (false);
		}
	}

}
