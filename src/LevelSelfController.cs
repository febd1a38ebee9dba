using UnityEngine;

public class LevelSelfController : MonoBehaviour {

	public GameObject lockSprite;
	public int levelId;

	UILabel uILabel;
	void OnEnable()
	{
		uILabel = gameObject.GetComponentInChildren<UILabel> ();
			// A level is unlocked when its id is at most the highest saved level. A locked level
			// keeps its lock sprite and has its button turned off; an unlocked one turns it back on.
			if(levelId <= PlayerPrefManager.GetMaxLevelNumber())
			{
				lockSprite.SetActive(false);
				gameObject.GetComponent<UIImageButton> ().enabled = true;
			}
			else
			{
				gameObject.GetComponent<UIImageButton> ().enabled = false;
			}

			if(uILabel)
			{
					uILabel.text = levelId+"";
			}
	}


	public void OnClick()
	{
			// Unlocking is checked again here, in case a click still arrives.
			if(levelId <= PlayerPrefManager.GetMaxLevelNumber())
			{
					Constants.CURRENT_LEVEL = levelId;
					Constants.SwitchMenu(MenuManager.GAME_PLAY);
			}
	}

}
