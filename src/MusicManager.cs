/*
 * Keeps a single music player alive across scene loads and fades between clips. If a clip is
 * already playing, PlayMusic queues the new one. StopMusic only raises a flag. Update then lowers
 * the volume by fadeMusicSpeed per second, and at zero it either swaps to the queued clip or
 * stops.
 */
using UnityEngine;

public class MusicManager : GameSoundAdjustor {

	public AudioClip nextClip;
	public float fadeMusicSpeed;
	public float topVolume;	
	
	public bool stopMusic;
	
	public static MusicManager manager;
	
	private void Awake()
	{
		if(manager == null)
		{
			manager = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			// A later instance removes its own object, so the first one stays as the static
			// manager.
			Destroy(gameObject);
		}
		
		audio.loop = false;
		audio.volume = topVolume;
	}
	
	public override void MainVolumeChanged()
	{
		audio.volume = topVolume * GameSounds.gameSounds.mainVolume;
	}
	
	
	public void PlayMusic(AudioClip musicClip)
	{
		stopMusic = false;
		if(audio.isPlaying)
		{
			nextClip = musicClip;
		}
		else
		{
			audio.clip = musicClip;
			audio.volume = topVolume * GameSounds.gameSounds.mainVolume;
			audio.Play();
		}
	}
	
	public void StopMusic()
	{
		stopMusic = true;
	}
	
	private void Update()
	{
		if(nextClip != null)
		{
			audio.volume -= Time.deltaTime * fadeMusicSpeed;
			if(audio.volume <= 0)
			{
				// The volume is set back to the scaled level before the next clip starts, so the
				// new clip begins at full level with no fade-in.
				audio.volume = topVolume * GameSounds.gameSounds.mainVolume;
				audio.Stop();
				audio.clip = nextClip;
				audio.Play();
				
				nextClip = null;
			}
		}
		
		if(stopMusic)
		{
			audio.volume -= Time.deltaTime * fadeMusicSpeed;
			
			if(audio.volume <= 0)
			{
				// After a stop, the volume is reset to topVolume without the main-volume scale.
				audio.volume = topVolume;
				audio.Stop();
				
				stopMusic = false;
			}
		}
		
	}
}
