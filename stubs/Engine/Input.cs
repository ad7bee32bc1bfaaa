// Stand-in for the Unity engine: time, input, screen, application and the plain settings holders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static bool inFixedStep;
		internal static float frameTime = 0.02f;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameTime * timeScale; } }
	}

	public enum KeyCode { None, Escape, A, C, D, E, Q, S, W }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool[] mouseHeld = new bool[3];
		internal static bool[] mouseUp = new bool[3];
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetMouseButton(int button) { return mouseHeld[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool lockCursor;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public enum SystemLanguage { Arabic, Chinese, English, French, German, Japanese, Korean, Russian, Spanish }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer in this stub, whatever machine runs it; Unity reports the platform
		/// the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string loadedLevelName = "";
		public static bool quitRequested;

		/// <summary>Unloads every object not kept by DontDestroyOnLoad; the named scene itself is empty here.</summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			foreach (GameObject go in EngineHost.Live.ToArray())
			{
				if (go.transform.parent == null && !go.keptOnLoad) Object.Destroy(go);
			}
			Time.timeSinceLevelLoad = 0f;
		}

		/// <summary>
		/// Only sets quitRequested in this stub; Unity's Application.Quit shuts the player down.
		/// </summary>
		public static void Quit() { quitRequested = true; }
	}

	public static class Debug
	{
		public static List<string> log = new List<string>();
		/// <summary>
		/// Messages only go into the log list here; Unity writes them to its console and log file.
		/// </summary>
		public static void Log(object message) { log.Add(message.ToString()); }
		public static void LogError(object message) { log.Add("Error: " + message); }
		/// <summary>
		/// Draws and records nothing in this stub; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Held only in memory in this stub, so values are lost when the process ends; Unity keeps
		/// PlayerPrefs on disk between runs.
		/// </summary>
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		/// <summary>Reads a text resource from the Resources folder beside the game's assembly.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = path } : null;
		}
	}

	public class AndroidJavaClass
	{
		public AndroidJavaClass(string className) { throw new InvalidOperationException("This host is never Android: " + className); }
		public T CallStatic<T>(string methodName) { throw new InvalidOperationException("This host is never Android."); }
	}

	public static class RenderSettings
	{
		public static float fogDensity;
		public static Color fogColor;
		public static Color ambientLight;
		public static Material skybox;
	}

	public class LightmapData
	{
		public Texture2D lightmapFar;
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
	}
}
