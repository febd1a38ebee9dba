/*
 * Moves the wall up or down by speed each frame, reverses at MinY or above MaxY, and stops it on
 * touching a Floor-tagged collider.
 */
using UnityEngine;

public class MovingWall : MonoBehaviour {

	public float startY;
	public float speed=0.2f;

	public float MaxY=22f,MinY=16f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// The step is per frame and not scaled by deltaTime, so the wall's speed depends on the
		// frame rate.
		transform.position = new Vector3(transform.position.x,transform.position.y + speed,transform.position.z);
		if (transform.position.y <= MinY)
			speed *= -1;
		else if (transform.position.y > MaxY)
			speed *= -1;
	}


	void OnCollisionEnter(Collision collision)
	{
			Debug.Log("..................");
			if(collision.collider.CompareTag("Floor"))
			{
					speed = 0f;
			}
	}
}
