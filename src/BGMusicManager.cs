/*
 * Plays and stops three scene-assigned audio sources selected by a Sound value, and is reached
 * through a lazily found shared instance. Background music won't start while the completion sound
 * is playing, and starting the completion sound stops the background music.
 */
using UnityEngine;

public class BGMusicManager : MonoBehaviour
{       
	public enum Sound {
		COMPLETE,
		BG_MUSIC2,
		COIN_COLLECTION
	}
	
	public static BGMusicManager INSTANCE;
	
	public AudioSource BGMusic2;
	public AudioSource Complete;
	public AudioSource CoinCollection;
	
	public static BGMusicManager GetInstance ()
	{	
		if (INSTANCE == null)
		{
			// Looked up once and then cached; returns null when no instance exists in the scene.
			INSTANCE = FindObjectOfType (typeof(BGMusicManager)) as BGMusicManager;
		}
		
		return INSTANCE;
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Play (Sound sound)
	{
		if (sound == Sound.BG_MUSIC2)
		{
			if (!BGMusic2.isPlaying && !Complete.isPlaying)
			{
				BGMusic2.Play();
			}
		}
		else if (sound == Sound.COMPLETE)
		{
			if (!Complete.isPlaying)
			{
				StopSound(Sound.BG_MUSIC2);
				Complete.Play();
			}
		}
		else if (sound == Sound.COIN_COLLECTION)
		{
			// Unlike the other two sounds, this one has no isPlaying check, so each call restarts
			// the clip.
			CoinCollection.Play();
		}
	}
	
	public void StopSound (Sound sound)
	{
		if (sound == Sound.COMPLETE)
		{
			Complete.Stop();
		}
		else if (sound == Sound.BG_MUSIC2)
		{
			BGMusic2.Stop();
		}
		else if (sound == Sound.COIN_COLLECTION)
		{
			CoinCollection.Stop();
		}
	}
	
	public void StopAllSounds ()
	{
		Complete.Stop();
		BGMusic2.Stop ();
		CoinCollection.Stop ();
	}
}
