using UnityEngine;

/// <summary>
/// The saved progress and settings, kept in PlayerPrefs.
/// </summary>
public class PlayerPrefManager {

	const string MAX_LEVEL = "MaxLevel";
	const string SOUND_STATE = "SoundState";

	// Level 1 is open when nothing is saved.
	public static int GetMaxLevelNumber () {
		return PlayerPrefs.GetInt (MAX_LEVEL, 1);
	}

	public static void SetMaxLevelNumber (int level) {
		PlayerPrefs.SetInt (MAX_LEVEL, level);
	}

	// Sound is on when nothing is saved.
	public static bool GetSoundState () {
		return PlayerPrefs.GetInt (SOUND_STATE, 1) == 1;
	}

	public static void SetSoundOnOff () {
		PlayerPrefs.SetInt (SOUND_STATE, GetSoundState () ? 0 : 1);
	}
}
