/*
 * Handles button clicks by the name of the GameObject this script sits on. Menu buttons call
 * Constants.SwitchMenu with a MenuManager state. Pause and resume go to the MenuManager found by
 * tag, the arrow buttons page LevelDrawController, and the link buttons open URLs from Constants.
 * Home, next and restart show an ad before switching. The sound button toggles the saved setting,
 * the sound player and the icon, and Start sets the icon to match the saved state.
 */
using UnityEngine;

public class MenuListener : MonoBehaviour {
        public UISprite soundDprite;
        void Start(){
            switchSoundState();

        }
		public void OnClick()
		{
            // Names are matched in one else-if chain, and the link buttons are matched in a second
            // chain, so each distinct name reaches at most one branch.
            if(gameObject.name.Equals("btn_play"))
            {
				Constants.SwitchMenu(MenuManager.LEVEL_SELECTION_MENU);
            }
            else if(gameObject.name.Equals("btnSound"))
            {
            	// The preference is flipped first, so switchSoundState below reads the new value
            	// through GetSoundState.
            	PlayerPrefManager.SetSoundOnOff();
            	SoundManager.instance.SwitchSoundState();
            	switchSoundState();
            }
            else if(gameObject.name.Equals("btn_pause"))
            {
				MenuManager menuManager = GameObject.FindGameObjectWithTag("MenuManager").GetComponent<MenuManager>();
                menuManager.PauseGame(true);
            }
            else if(gameObject.name.Equals("btn_resume"))
            {
				MenuManager menuManager = GameObject.FindGameObjectWithTag("MenuManager").GetComponent<MenuManager>();
                menuManager.PauseGame(false);
            }
            else if(gameObject.name.Equals("btn_home"))
            {
				AdsManager.instance.ShowPlacementAd();
				Constants.SwitchMenu(MenuManager.MAIN_MENU);
            }
            else if(gameObject.name.Equals("btn_levels"))
            {
				Constants.SwitchMenu(MenuManager.LEVEL_SELECTION_MENU);
            }
            else if(gameObject.name.Equals("btn_next"))
            {
				AdsManager.instance.ShowPlacementAd();
                    // On the last level Next goes to level selection instead. For example, with
                    // TOTAL_LEVELS 20, Next on level 20 opens the selection menu.
                    if(Constants.CURRENT_LEVEL < Constants.TOTAL_LEVELS)
                    {
                        Constants.CURRENT_LEVEL++;
						Constants.SwitchMenu(MenuManager.GAME_PLAY);
                    }else
                    {
						Constants.SwitchMenu(MenuManager.LEVEL_SELECTION_MENU);
                    }
            }
			else if(gameObject.name.Equals("btn_restart"))
            {
				AdsManager.instance.ShowPlacementAd();
				// Restart re-enters GAME_PLAY with CURRENT_LEVEL unchanged, so the same level
				// starts again.
				Constants.SwitchMenu(MenuManager.GAME_PLAY);

              
            }
			else if(gameObject.name.Equals("btn_left"))
			{
				LevelDrawController.instance.switchDrawLeft();
				
			}
			else if(gameObject.name.Equals("btn_right"))
			{
				LevelDrawController.instance.switchDrawRight();

			}

			//fb btns

			if(gameObject.name.Equals("btn_fb")){
				Application.OpenURL(Constants.FACEBOOK_DESCRIPTION);
			}else if(gameObject.name.Equals("btn_more_games")){
				Application.OpenURL(Constants.OTHER_GAMES_MARKET_URL);
			}else if(gameObject.name.Equals("btn_rate")){
				Application.OpenURL(Constants.GAME_MARKET_URL);
			}

		}

    public void switchSoundState(){
            // With no sprite assigned this does nothing, so the script can sit on buttons that
            // have no icon.
            if(soundDprite){
                if(PlayerPrefManager.GetSoundState()){
                soundDprite.spriteName = "Sound_on";
                }else{
                    soundDprite.spriteName = "Sound_off";
                }
            }
    }
}
