using UnityEngine;

/// <summary>
/// HUD indicator of the player plane: flight is its FlightSystem. DrawNavEnemy marks every enemy
/// of the plane's team that is in front of the active FlightView camera.
/// </summary>
public class Indicator : MonoBehaviour
{
	public bool Show = true;
	public NavMode Mode;
	public Texture2D Crosshair_in;
	public Vector2 CrosshairOffset;
	public Texture2D NavEnemyTexture;
	public float NavEnemySize = 16f;

	[HideInInspector]
	public FlightSystem flight;

	protected FlightView view;

	void Awake()
	{
		flight = GetComponent<FlightSystem>();
	}

	protected void DrawNavEnemy()
	{
		if (view == null)
		{
			view = FindObjectOfType<FlightView>();
		}
		if (view == null || flight.team == null)
		{
			return;
		}
		Camera cam = view.GetActiveCamera();
		float half = NavEnemySize / 2f;
		foreach (TeamManager.Team enemyTeam in flight.team.enemyTeams)
		{
			foreach (Transform enemy in enemyTeam.teamObjects)
			{
				Vector3 screenPos = cam.WorldToScreenPoint(enemy.position);
				if (screenPos.z > 0f)
				{
					// Screen space has y going up and GUI space has y going down.
					GUI.DrawTexture(new Rect(screenPos.x - half, Screen.height - screenPos.y - half, NavEnemySize, NavEnemySize), NavEnemyTexture);
				}
			}
		}
	}
}
