using UnityEngine;

public class GameOver : MonoBehaviour {
	public GUITexture Retry;
	public GUITexture Next;

	void Update() {

		foreach (Touch touch in Input.touches) {

				// A button acts only when the touch ends, not when it begins.
				if(Retry != null && Retry.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
				{
						Application.LoadLevel ("GamePlaySceneplane");
						AdsManager.instance.ShowPlacementAd ();
				}
				else if (Next != null && Next.HitTest(touch.position) && touch.phase == TouchPhase.Ended) 
				{
						AdsManager.instance.ShowPlacementAd ();
						// The level number is raised before the reload so the new scene starts on
						// the next level; the last level has none after it.
						if(Constants.CURRENT_LEVEL < Constants.TOTAL_LEVELS)
							Constants.CURRENT_LEVEL++;
						Application.LoadLevel ("GamePlaySceneplane");
				}
		}
		
	}



	void OnMouseUp()
	{

	}
}
