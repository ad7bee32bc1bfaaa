using UnityEngine;

/// <summary>
/// A sound whose volume follows the main volume; GameSounds calls MainVolumeChanged.
/// </summary>
public class GameSoundAdjustor : MonoBehaviour
{
	public virtual void MainVolumeChanged()
	{
		audio.volume = GameSounds.gameSounds.mainVolume;
	}
}
