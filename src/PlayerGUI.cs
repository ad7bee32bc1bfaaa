/*
 * Base class for player HUD pieces. Each registers with the shared PlayerGUIManager on Start and
 * keeps the manager passed to InitGUI, and subclasses draw in RenderGUI.
 */
using UnityEngine;

public class PlayerGUI : MonoBehaviour 
{
	protected PlayerGUIManager guiManager;
	
	public virtual void InitGUI(PlayerGUIManager manager)
	{
		guiManager = manager;
	}
	
	protected Rect MultiplyByScreen(Rect useRect)
	{
		// All four fields are scaled by the screen height, so x = 0.5 becomes 360 on a
		// 720-pixel-high screen.
		useRect.x = useRect.x * Screen.height;
		useRect.y = useRect.y * Screen.height;
		
		useRect.width = useRect.width * Screen.height;
		useRect.height = useRect.height * Screen.height;
		
		return useRect;
	}
	
	public virtual void RenderGUI()
	{
	}
	
	void Start()
	{
		PlayerGUIManager.manager.AddGUI(this);
	}
}
