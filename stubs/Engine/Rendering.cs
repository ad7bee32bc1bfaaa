// Stand-in for the Unity engine: cameras, the immediate-mode GUI (drawing is recorded for the host
// to read) and the plain holders for art, sound and light. Nothing is rendered or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Behaviour
	{
		public Material sharedMaterial;
		/// <summary>
		/// Hands back the shared material itself, so changing it changes every renderer that shares
		/// it; Unity's material getter gives this renderer its own copy.
		/// </summary>
		public Material material { get { return sharedMaterial ?? (sharedMaterial = new Material()); } set { sharedMaterial = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public class Terrain : Behaviour
	{
		public float detailObjectDistance = 80f;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		bool playing;
		public static List<AudioClip> playedAtPoint = new List<AudioClip>();
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// isPlaying stays true until Stop, even for a clip that is not looping; Unity's isPlaying
		/// turns false once such a clip ends.
		/// </summary>
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		/// <summary>
		/// Only records the clip; Unity creates a temporary audio object at the position and plays
		/// the clip there.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { playedAtPoint.Add(clip); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;

		float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>Pixels from the lower left, and the depth in front of the camera as z.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformDirection(position - transform.position);
			float halfHeight = orthographic ? orthographicSize : local.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			return new Vector3((local.x / (halfHeight * aspect) + 1f) * Screen.width / 2f, (local.y / halfHeight + 1f) * Screen.height / 2f, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = orthographic ? orthographicSize : position.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * halfHeight * aspect, (position.y / Screen.height * 2f - 1f) * halfHeight, position.z);
			return transform.position + transform.TransformDirection(local);
		}
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyle
	{
		public TextAnchor alignment;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	/// <summary>One thing OnGUI drew, as the host records it.</summary>
	public class GUIDraw
	{
		public Rect rect;
		public Texture texture;
		public string text;
		public Color color;
		public Matrix4x4 matrix;
	}

	public static class GUI
	{
		internal static GUISkin defaultSkin = new GUISkin();
		static GUISkin _skin;
		public static Color color = Color.white;
		public static Matrix4x4 matrix;
		public static GUISkin skin { get { return _skin ?? defaultSkin; } set { _skin = value; } }

		static void Record(Rect rect, Texture texture, string text)
		{
			EngineHost.guiDraws.Add(new GUIDraw { rect = rect, texture = texture, text = text, color = color, matrix = matrix });
		}

		public static void DrawTexture(Rect position, Texture image) { Record(position, image, null); }

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { Record(position, image, null); }

		public static void Label(Rect position, string text) { Record(position, null, text); }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			GUI.matrix.angle += angle;
			GUI.matrix.pivot = pivotPoint;
		}
	}
}
