using UnityEngine;

/// <summary>
/// Flies the player along its heading while the level runs; InputManager turns it in
/// ANGLE_INCREMENT steps.
/// </summary>
public class PlaneController : MonoBehaviour {

	public float speed = 5f;
	public int angle;
	Vector3 startPosition;

	void Awake () {
		startPosition = transform.position;
	}

	// MenuManager enables the player for every level, so each level starts afresh.
	void OnEnable () {
		angle = 0;
		transform.position = startPosition;
		transform.rotation = Quaternion.identity;
		Constants.LEVEL_TOTAL_TIME = 0;
	}

	public void setAngle (int increment) {
		// The heading stays within one turn, where SPConstants has its entries.
		angle = (angle + increment) % 360;
		transform.rotation = Quaternion.Euler (0, 0, angle);
	}

	void FixedUpdate () {
		if (Constants.IS_GAME_STARTED && !Constants.IS_COLLIDED) {
			float step = speed * Time.deltaTime;
			transform.position = new Vector3 (transform.position.x + (float)SPConstants.getCosValue (angle) * step,
				transform.position.y + (float)SPConstants.getSinValue (angle) * step, transform.position.z);
			Constants.LEVEL_TOTAL_TIME += Time.deltaTime;
		}
	}

	void OnTriggerEnter (Collider other) {
		LevelStars star = other.GetComponent<LevelStars> ();
		if (star && !star.isCollected) {
			star.setFireWorks ();
			if (star.isExitPoint) {
				Constants.IS_GAME_STARTED = false;
				Constants.SwitchMenu (MenuManager.LEVEL_COMPLETE);
			} else {
				Constants.PlaySound (Constants.sounds.STAR_COLLECT.GetHashCode ());
				LevelManager levelManager = GameObject.FindGameObjectWithTag ("LevelManager").GetComponent<LevelManager> ();
				levelManager.totalStars--;
				levelManager.upDateStarCount ();
			}
		}
	}

	void OnCollisionEnter (Collision collision) {
		Constants.IS_COLLIDED = true;
		Constants.PlaySound (Constants.sounds.PLANE_CRASH.GetHashCode ());
		// The fail menu waits a moment so the crash is seen.
		Invoke ("levelFailed", 1f);
	}

	void levelFailed () {
		Constants.SwitchMenu (MenuManager.LEVEL_FAIL);
	}
}
