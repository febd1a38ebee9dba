/*
 * Hides a collected star or exit point and plays a one-second firework. setFireWorks hides the
 * exit point's own renderer, or for a star the SpriteRenderer on it or a parent, then marks it
 * collected. After a collision, Update keeps hiding each star's sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelStars : MonoBehaviour {
		public bool isCollected;
		public GameObject firework;
		public bool isExitPoint;

		void Update()
		{
				if(Constants.IS_COLLIDED && !isExitPoint)
				{
						SpriteRenderer spriteRenderer = gameObject.GetComponentInParent<SpriteRenderer>();
						if(spriteRenderer)
						{
								spriteRenderer.enabled = false;
						}
				}
		}

		public void setFireWorks()
		{
		if(isExitPoint)
		{
				gameObject.GetComponent<Renderer>().enabled = false;
		}
		else
		{
			SpriteRenderer spriteRenderer = gameObject.GetComponentInParent<SpriteRenderer>();

			if(spriteRenderer)
			{
					spriteRenderer.enabled = false;
			}
		}
				
			firework.SetActive (true);
				isCollected = true;
				StartCoroutine (waitForFireWork());
		}

		IEnumerator waitForFireWork()
		{

			// WaitForSeconds counts scaled time, so while Time.timeScale is 0 the firework stays
			// on.
			yield return new WaitForSeconds (1);
				firework.SetActive (false);

		}
}
