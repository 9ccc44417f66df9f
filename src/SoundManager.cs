/*
 * Holds the scene's audio sources and plays them by enum value. It goes through Methods, so unset
 * sources are skipped. GetInstance finds the scene's SoundManager on first use and caches it in
 * the static INSTANCE.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public enum SOUND_ENUM {
		DIE,
		FIRE,
		PLAYER_HIT,
		ZOOM_ON,
		COMPLETE
	}

	public static SoundManager INSTANCE;

	public AudioSource Die;
	public AudioSource Fire;
	public AudioSource PlayerHit;
	public AudioSource ZoomOn;
	public AudioSource Complete;
	public AudioSource Ambient;
	public AudioSource Trains;

	public static SoundManager GetInstance() {
		if (INSTANCE == null) {
			// This stays null when the scene has no SoundManager, so callers must check before
			// using it.
			INSTANCE = FindObjectOfType(typeof(SoundManager)) as SoundManager;
		}
		return INSTANCE;
	}

	public void Play(SOUND_ENUM sound) {
		// Ambient and Trains have no enum value; PlaySound and PlayTrainsSound handle them
		// instead.
		switch (sound) {
		case SOUND_ENUM.DIE: Methods.playSound(Die); break;
		case SOUND_ENUM.FIRE: Methods.playSound(Fire); break;
		case SOUND_ENUM.PLAYER_HIT: Methods.playSound(PlayerHit); break;
		case SOUND_ENUM.ZOOM_ON: Methods.playSound(ZoomOn); break;
		case SOUND_ENUM.COMPLETE: Methods.playSound(Complete); break;
		}
	}

	// The level's ambient sound on or off.
	public void PlaySound(bool play) {
		if (play) {
			Methods.playSound(Ambient);
		} else {
			Methods.stopSound(Ambient);
		}
	}

	public void PlayTrainsSound() {
		Methods.playSound(Trains);
	}
}
