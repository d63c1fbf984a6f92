/*
 * Plays the game's audio through separate AudioSources: one-shot effects, looping movement and
 * train sounds that start and stop without restarting, delayed effects, and a target-hit clip.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioClip targetHitSound;
	public AudioClip ambienceSounf;
	private AudioClip soundClip;
	public AudioSource bgSource;
	public AudioSource effectsSource;
	public AudioSource movementSource;
	public AudioSource trainSound;

	public void playShootSound(AudioClip shootSound)
	{
		effectsSource.PlayOneShot (shootSound);

	}
		
	public void playMovementSound()
	{
		if (!movementSource.isPlaying) {
			movementSource.Play ();
		}
	}

	public void stopMovementSound()
	{
		if (movementSource.isPlaying) {		
			movementSource.Stop ();
		}
	}

	public void playeTrainSound()
	{
		if (!trainSound.isPlaying) {
			trainSound.Play ();
		}
	}

	public void stopTrainSound()
	{
		if (trainSound.isPlaying) {		
			trainSound.Stop ();
		}
	}

	public void playSoundEffect(AudioClip soundClip,float delayTime)
	{
		this.soundClip = soundClip;
		// Invoke calls playSound by name after delayTime seconds, and it reads the field when it
		// fires, so a second call before the delay ends means both plays use the newer clip.
		Invoke ("playSound", delayTime);
	}

	private void playSound()
	{
		effectsSource.PlayOneShot (soundClip);
	}

	public void playTargetSound()
	{
		// This replaces the clip on the effects source and restarts it, unlike the PlayOneShot
		// calls that share this source.
		effectsSource.clip = targetHitSound;
		effectsSource.Play ();
	}
}
