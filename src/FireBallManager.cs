/*
 * Releases a row of fire balls one after another, and can also keep throwing pooled ones near the
 * player. A trigger entry turns on gravity for the first rigidbody, then ActivateFireBall
 * reschedules itself through Invoke every timeDelay seconds for the next one until the array runs
 * out. counter is the shared index and stops a second trigger entry from restarting the chain.
 */
using UnityEngine;
public class FireBallManager : MonoBehaviour {

		public int radius;
		public float timeToThrow;

		public bool isRandom;

		public Rigidbody[] fireBallContainer;

		public float timeDelay;
		int counter=0;

		float lastTime;

		GameObject player;
		void OnTriggerEnter(Collider collider)
		{
				if(counter==0 && fireBallContainer != null)
				{

					fireBallContainer[0].useGravity = true;
					counter++;
					Invoke("ActivateFireBall",timeDelay);
				}
		}
		void ActivateFireBall()
		{
				if(counter < fireBallContainer.Length)
				{
					fireBallContainer[counter].useGravity = true;
					counter++;
					Invoke("ActivateFireBall",timeDelay);
				}
		}
		void FixedUpdate()
		{
				if(isRandom){
						if(player==null)
						 player = GameObject.FindGameObjectWithTag("Player");

				lastTime += Time.deltaTime;
				if(lastTime > timeToThrow)
				{
						lastTime = 0;
						GameObject newFireBall = ObjectPool.instance.GetObjectForType("fireBall",true);
						if(newFireBall && player)
						{
								// Only x varies, drawn between the player's x and x plus radius;
								// height 22 and depth 9 are fixed.
								newFireBall.transform.position = new Vector3(Random.Range(player.transform.position.x,player.transform.position.x+radius),22,9f);
						}
				}
}
		}

}
