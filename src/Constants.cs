using UnityEngine;

/// <summary>
/// Game-wide state and settings, shared by the menus and the level scripts.
/// </summary>
public class Constants {

	public static int CURRENT_LEVEL = 1;
	public const int TOTAL_LEVELS = 20;
	public static bool IS_COLLIDED;
	public static bool IS_GAME_STARTED;
	// Seconds the current level has been flown.
	public static float LEVEL_TOTAL_TIME;
	// The on-screen buttons steer the plane.
	public static bool isAndroidBuild = true;
	// SPConstants holds the cosine and sine of multiples of this step.
	public const int ANGLE_INCREMENT = 15;

	static public string FACEBOOK_DESCRIPTION = "https://www.facebook.com/XXXXXXXXXXXXXXXX";
	static public string OTHER_GAMES_MARKET_URL = "market://search?q=pub:XXXXXXXXXXXXXXXX";
	static public string GAME_MARKET_URL = "market://details?id=XXXXXXXXXXXXXXXX";

	// The values are SoundManager's ids.
	public enum sounds {
		STAR_COLLECT,
		PLANE_CRASH,
		GAME_COMPLETE,
		GAME_FAIL
	}

	public static void SwitchMenu (int state) {
		MenuManager menuManager = GameObject.FindGameObjectWithTag("MenuManager").GetComponent<MenuManager>();
		menuManager.setNextMenu (state);
	}

	public static void PlaySound (int id) {
		SoundManager.instance.PlaySound (id);
	}
}
