/*
 * Swings the object about the z axis between +angle and -angle. Unless activateR or activateL is
 * set, the timer resets every step and holds it at qEnd.
 */
using UnityEngine;

public class PendulumNew : MonoBehaviour {

		public float angle = 30;
		public float speed = 1.5f;
		public bool activateR;
		public bool  activateL;
		Quaternion qStart ;
		Quaternion qEnd;


		float Distance=30;

	// Use this for initialization
	void Start () {
			qStart = Quaternion.AngleAxis(angle, Vector3.forward);
			qEnd = Quaternion.AngleAxis(-angle, Vector3.forward);
	}
	   float startTime = 0f;
		 GameObject player;
		// Update is called once per frame
	void FixedUpdate () {
		if(player == null)
		player = GameObject.FindGameObjectWithTag("Player");

		startTime += Time.deltaTime;
		// The blend factor is (sin(t*speed+π/2)+1)/2. At t=0 it is 1, which gives qEnd. With speed
		// 1.5 it reaches 0 (qStart) after π/1.5, about 2.09 seconds.
		transform.rotation = Quaternion.Lerp(qStart, qEnd, ((Mathf.Sin(startTime * speed + Mathf.PI / 2) + 1f)/2f)  );
			if(!activateR && !activateL)
			{
				resetTimer();
			}
	}

	void resetTimer()
	{
			startTime = 0f;
	}
}
