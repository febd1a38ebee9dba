/*
 * Pages through drawArray one entry at a time, with drawId as the visible index, and shows or
 * hides the arrow buttons at the ends. The static instance set in Awake lets the arrow buttons in
 * MenuListener reach it.
 */
using UnityEngine;

public class LevelDrawController : MonoBehaviour {

		public int drawId=0;
		public GameObject[] drawArray;
	public GameObject leftBtn;
	public GameObject rightBtn;
	public static LevelDrawController instance;
	void Awake()
	{
		instance = this;
	}

		// Use this for initialization
		void Start () {
			// Paging starts at index 0, where nothing lies to the left.
			leftBtn.SetActive(false);
		}
		public void switchDrawLeft()
		{
			if(drawId > 0)
			{
					drawArray[drawId].SetActive(false);
					drawId--;
					drawArray[drawId].SetActive(true);
				// Each arrow shows while entries lie that way and hides at its end.
				rightBtn.SetActive(true);
				if(drawId==0)
				{
					leftBtn.SetActive(false);
				}

			}

		}
		public void switchDrawRight()
		{

		if(drawId < drawArray.Length-1)
			{
					drawArray[drawId].SetActive(false);
					drawId++;
					drawArray[drawId].SetActive(true);
			
				leftBtn.SetActive(true);
				if(drawId==drawArray.Length-1)
				{
					rightBtn.SetActive(false);
				}
			}



		}
}
