using UnityEngine;

/// <summary>
/// The game's main volume. Setting it tells every GameSoundAdjustor in the scene.
/// </summary>
public class GameSounds : MonoBehaviour
{
	[SerializeField]
	protected float _mainVolume = 1f;

	public static GameSounds gameSounds;

	public float mainVolume
	{
		get
		{
			return _mainVolume;
		}
		set
		{
			_mainVolume = value;
			foreach (GameSoundAdjustor adjustor in FindObjectsOfType<GameSoundAdjustor>())
			{
				adjustor.MainVolumeChanged();
			}
		}
	}

	void Awake()
	{
		gameSounds = this;
	}
}
