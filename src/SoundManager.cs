/*
 * Plays clips through one shared AudioSource, either as overlapping one-shots or as a single
 * replaceable clip; other code reaches it through the static instance.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	[Header("Audio Sounds")]
	public AudioSource ManagerAudio;

	public AudioClip Pouring;
	public AudioClip Mixer;
	public AudioClip SaltPouring;
	public AudioClip eggSound;
	public AudioClip fireSound;
	public AudioClip mixSound;
	public AudioClip OnionCut;
	public AudioClip ClockSound;
	public AudioClip PauseSound;
	public AudioClip ClickSound;
	public AudioClip[] TaskCompSounds;
	public AudioClip[] FailureSounds;


	void Awake()
	{
		// The last SoundManager to wake becomes the instance.
		instance = this;
	}
		

	public void PlaySound(AudioClip x)
	{
		ManagerAudio.PlayOneShot (x);
	}

	public void PlayLoop(AudioClip x)
	{
		ManagerAudio.clip = x;
		ManagerAudio.Play ();
	}

	public void StopLoop(AudioClip x)
	{
		// Stops whatever clip the source holds, whichever clip is passed.
		ManagerAudio.Stop ();
		ManagerAudio.clip = null;
	}
}
