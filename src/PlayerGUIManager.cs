/*
 * Holds the player's HUD panels, initializes each with this manager and draws the enabled ones in
 * every GUI pass under one shared skin. The static manager refers to whichever instance woke last.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerGUIManager:MonoBehaviour {

	public List<PlayerGUI> gui;
	public GUISkin skin;
	public Color defaultColor;
	public FlightSystem playerFlight;
	public FlightView playerView;
	public Texture2D whitePixel;

	public static PlayerGUIManager manager;

	public void AddGUI(PlayerGUI add) {
		// A panel already in the list is neither added again nor initialized again.
		if (!gui.Contains(add)) {
			gui.Add (add);
			add.InitGUI(this);
		}
	}

	void Awake() {
		manager = this;
		foreach (PlayerGUI sGui in gui) {
			sGui.InitGUI(this);
		}
	}
	
	void OnGUI() {
		PlayerGUIRender();
	}
	
	protected void PlayerGUIRender() {
		GUI.skin = skin;
		foreach (PlayerGUI sGui in gui) {
			if (sGui.enabled)  sGui.RenderGUI();
		}
	}
}
