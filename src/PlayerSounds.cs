/*
 * Plays player sound effects as one-shots on a shared effects source. The death clip instead stops
 * the song source and plays on that source.
 */
using UnityEngine;

public class PlayerSounds : MonoBehaviour {

	[SerializeField]
	AudioClip jump;
	[SerializeField]
	AudioClip death;
	[SerializeField]
	AudioClip headThump;
	[SerializeField]
	AudioClip legBreak;
	[SerializeField]
	AudioClip hurt;
	[SerializeField]
	AudioClip pipe;
	[SerializeField]
	AudioClip victory;
	[SerializeField]
	AudioSource source;
	[SerializeField]
	AudioSource song;

	public void PlayJump(){
		source.PlayOneShot (jump);
	}

	public void PlayDeath(){
		song.Stop ();
		song.PlayOneShot (death);
	}

	public void PlayHeadThump(){
		source.PlayOneShot (headThump);
	}

	public void PlayLegBreak(){
		source.PlayOneShot (legBreak);
	}

	public void PlayHurt(){
		source.PlayOneShot (hurt);
	}

	public void PlayPipe(){
		source.PlayOneShot (pipe);
	}

	public void PlayVictory(){
		// Victory only logs a message; no clip is played.
		Debug.Log ("Play Victory Fanfare");
	}
}
