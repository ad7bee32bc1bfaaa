using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level list, kept across scene loads. The first instance wins; later copies destroy
/// themselves.
/// </summary>
public class LevelManager : MonoBehaviour
{
	[System.Serializable]
	public class level
	{
		public int environmentMode;
	}

	public int currentLevel;
	public List<level> levels;

	public static LevelManager manager;

	void Awake()
	{
		if (manager == null)
		{
			manager = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
