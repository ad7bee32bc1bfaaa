using UnityEngine;

/// <summary>
/// The game's main volume, kept across scene loads. Setting it tells every GameSoundAdjustor in the scene.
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
		// The first instance survives scene loads, so the chosen volume holds. Later copies
		// destroy themselves.
		if (gameSounds == null)
		{
			gameSounds = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
