/*
 * Draws a green cockpit HUD in immediate-mode GUI while Show is set and Mode is Cockpit. It draws
 * a centred crosshair shifted by CrosshairOffset, then the enemy markers, then a horizon line and
 * step texture rotated with the aircraft's roll, and last the speed readout. The GUI matrix is
 * saved before the rotation and restored after it, so only the horizon textures turn.
 */
using UnityEngine;

public class ModernIndicator : Indicator
{
	public Texture2D HlineTexture;
	public Texture2D HlineStepTexture;
	
	private void OnGUI()
	{
		if(Show)
		{
			GUI.color = Color.green;
			
			if(Mode == NavMode.Cockpit)
			{
				if(Crosshair_in != null)
				{
					GUI.DrawTexture(new Rect(Screen.width / 2 - Crosshair_in.width / 2 + CrosshairOffset.x ,Screen.height / 2 - Crosshair_in.height / 2 + CrosshairOffset.y , Crosshair_in.width, Crosshair_in.height), Crosshair_in);
				}
				
				DrawNavEnemy();
				
				var matrixBackup = GUI.matrix;
				
				//rotate Hline texture with rotation of airplane (only Z axis)
				GUIUtility.RotateAroundPivot(gameObject.transform.rotation.eulerAngles.z, new Vector2(Screen.width / 2, Screen.height / 2));
				
				if(HlineTexture != null)
				{
					GUI.DrawTexture(new Rect(Screen.width / 2 - HlineTexture.width / 2 ,Screen.height / 2 - HlineTexture.height / 2 , HlineTexture.width, HlineTexture.height), HlineTexture);
				}
				
				if(HlineStepTexture != null)
				{
					//use only vertical axis (y) for step texture
					GUI.DrawTextureWithTexCoords(new Rect(Screen.width / 2 - HlineStepTexture.width / 2 , Screen.height / 2 - 200 , HlineStepTexture.width, 400), HlineStepTexture, new Rect(1, gameObject.transform.position.y*0.01f, 1, 5));
				}
				
				// Without this restore, the speed label and any GUI drawn later would stay
				// rotated.
				GUI.matrix = matrixBackup;
				
				//draw velocity
				GUI.skin.label.alignment = TextAnchor.UpperLeft;
				// The speed is the rigidbody's velocity magnitude, printed unformatted.
				GUI.Label(new Rect(Screen.width / 2 - 170 ,Screen.height / 2 - 150 , 400, 30), flight.gameObject.rigidbody.velocity.magnitude.ToString());
			}
		}
	}
}
