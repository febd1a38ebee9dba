using UnityEngine;

public class LevelCompleteController : MonoBehaviour {

	public UISprite[] starsSprite;

	int starsGet=0;
	void OnEnable () {
		Debug.Log ("Time : "+Constants.LEVEL_TOTAL_TIME);
		// Levels up to 10 use a 30 second limit and levels above 10 use a 120 second limit.
		if( Constants.CURRENT_LEVEL <= 10)
			{if(Constants.LEVEL_TOTAL_TIME < 30.0f ){
			starsGet = 3;
			}else if(Constants.LEVEL_TOTAL_TIME> 30.0f){
					starsGet = 2;
			}else{
					starsGet = 1;}
			}
				if(Constants.CURRENT_LEVEL > 10)
			{if(Constants.LEVEL_TOTAL_TIME < 120.0f ){
				starsGet = 3;
			}else if(Constants.LEVEL_TOTAL_TIME> 120.0f){
				starsGet = 2;
			}else{
				starsGet = 1;}
			}
		for(int i=0;i<starsSprite.Length;i++)
		{

			// The first starsGet sprites turn yellow and the rest grey.
			if(i < starsGet)
			{
				starsSprite[i].spriteName = "Yellow_Star";
			}else{

				starsSprite[i].spriteName = "Gray_Star";
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
