/*
 * Turns held left and right buttons into repeated angle changes on the plane. OnPress on the
 * objects named btn_left and btn_right sets isDown or isUp. Update, on Android builds only, then
 * calls setAngle with plus or minus the increment each time that direction's timer reaches
 * MinTime. A collision, pausing during play, or re-enabling clears both flags.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
	public PlaneController planeController;

	float lastUpTime=0;
	float lastDownTime = 0;
	float MinTime;

	public bool isDown;
	public bool isUp;

	// Use this for initialization
	void Start () {
	planeController = (PlaneController)FindObjectOfType(typeof(PlaneController));
}


	
	 void OnEnable()
{
		isDown = false;
		isUp = false;
}

 void OnApplicationPause(bool isPause)
{
if(isPause && MenuManager.CURRENT_STATE == MenuManager.GAME_PLAY)
{
	isDown = false;
	isUp = false;

}
}

	// Update is called once per frame
	void Update()
	{
			if(Constants.IS_COLLIDED)
			{
				isDown = false;
				isUp = false;
			}
			if(Constants.isAndroidBuild)
			{
			
					// Up wins when both are held, because the down branch is an else.
					if(isUp)
					{

							if(lastUpTime >= MinTime)
							{
									planeController.setAngle(Constants.ANGLE_INCREMENT);
									lastUpTime = 0;
							}
							lastUpTime += Time.deltaTime;
					}
					else if(isDown)
					{
							if(lastDownTime >= MinTime)
							{
									planeController.setAngle(-Constants.ANGLE_INCREMENT);
									lastDownTime = 0;
							}
							lastDownTime += Time.deltaTime;
					}
			}
	}



	public void OnPress(bool isPressed) 
	{
			if(gameObject.name.Equals("btn_left"))
			{
					isDown = isPressed;
			}

			if(gameObject.name.Equals("btn_right"))
			{
					isUp = isPressed;
			}

	}

}
