using UnityEngine;

/// <summary>
/// The 2D menu: holds the on-screen keyboard and the quit-confirm panel.
/// </summary>
public class Menu2D : MonoBehaviour
{
	public static Menu2D Instance;

	public Keyboard keyboard;
	public GameObject quitConfirm;

	void Awake()
	{
		Instance = this;
		BrGlobals.menu = this;
	}

	public void ShowQuitConfirm()
	{
		quitConfirm.SetActive(true);
	}
}
