using UnityEngine;

/// <summary>
/// A pooled sound prefab. Play takes an instance from the prefab's pool at the point and plays it
/// at the main volume; callers may Attach the returned instance to a moving object.
/// </summary>
public class GameSound : ResourcePoolObj
{
	public GameSound Play(Vector3 position)
	{
		GameSound sound = (GameSound)ResourcePool.FindPoolByPrefab(this).GetObjectFromPool(position, Quaternion.identity);
		AudioSource source = sound.audio;
		source.volume = GameSounds.gameSounds.mainVolume;
		source.Play();
		return sound;
	}
}
