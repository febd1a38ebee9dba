/*
 * Plays named clips through the AudioSource on the same object. Effects go out as one-shots with
 * looping cleared, while the game-over clip replaces the source's clip and loops.
 */
using UnityEngine;

public class SoundScript : MonoBehaviour {

	public AudioClip Explosion;
	public AudioClip BalloonHit;
	public AudioClip BombDefuse;
	public AudioClip Jet;
	public AudioClip GameOver;
	public AudioClip Bg;
	
	public void PlayExplosionSound(){
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().PlayOneShot(Explosion);
	}


	public void PlayBalloonHitSound(){
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().PlayOneShot(BalloonHit);
	}

	public void PlayJetSound(){
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().PlayOneShot(Jet);
	}

	public void PlayBombDefuseSound(){
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().PlayOneShot(BombDefuse);
	}

	public void PlayGameOverSound(){
		// With looping on and the clip assigned, this sound keeps playing until the source is
		// stopped or given another clip.
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().clip = GameOver;
		GetComponent<AudioSource>().Play();
	}

	public void PlayBgSound(){

	}
}
