/*
 * Plays game sound effects through the AudioSource on the same object, choosing the clip by the
 * integer ids declared here. It also mutes that source according to the stored sound setting.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public const int STAR_COLLECT = 0;
	public const int PLANE_CRASH_SOUND=1;
	public const int LEVEL_COMPLETE_SOUND =2; 
	public const int LEVEL_FAIL_SOUND = 3 ;
	public const int GO_SOUND = 4;

	public AudioClip starCollectionSound;
	public AudioClip colisionSound;
	public AudioClip levelCompleteSound;
	public AudioClip levelFailSound;
	public AudioClip goSound;

	/// <summary>
	/// Set in Awake, so it refers to whichever SoundManager woke last.
	/// </summary>
	public static SoundManager instance;

	// Use this for initialization
	void Awake () {
		instance = this;
		SwitchSoundState();
	}

	void Start () {

	}

	/// <summary>
	/// Call this again after the stored setting changes; a false result from
	/// PlayerPrefManager.GetSoundState mutes the source.
	/// </summary>
	public void SwitchSoundState()
	{
		if(PlayerPrefManager.GetSoundState())
		{
			GetComponent<AudioSource>().mute = false;
		}
		else{
			GetComponent<AudioSource>().mute = true;
		}
	}

	/// <summary>
	/// An id outside 0 to 4 plays nothing.
	/// </summary>
	public void PlaySound(int id)
	{
		switch(id)
		{
		case STAR_COLLECT:
			GetComponent<AudioSource>().PlayOneShot(starCollectionSound);		
			break;		
		case PLANE_CRASH_SOUND:
			GetComponent<AudioSource>().PlayOneShot(colisionSound);		
			break;		
		case LEVEL_COMPLETE_SOUND:
			GetComponent<AudioSource>().PlayOneShot(levelCompleteSound);		
			break;		
		case LEVEL_FAIL_SOUND:
			GetComponent<AudioSource>().PlayOneShot(levelFailSound);		
			break;		
		case GO_SOUND:
			GetComponent<AudioSource>().PlayOneShot(goSound);		
			break;
		}
	}


	public void StopSound()
	{
		if(GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().Stop();
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
