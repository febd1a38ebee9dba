/*
 * Finds the label tagged StarCount at start and writes totalStars into it as text.
 */
using UnityEngine;



public class LevelManager : MonoBehaviour {
		public UILabel starCount;
		public int totalStars = 3;
	// Use this for initialization
	void Start () {
		starCount = GameObject.FindGameObjectWithTag ("StarCount").GetComponent<UILabel> ();
		upDateStarCount ();
	}

	public void upDateStarCount()
	{
		starCount.text = "" + totalStars;
	}



}
