// Host side of the engine stand-in (not a Unity member): what the Unity player does around the
// scripts. It builds scenes, keeps prefab assets out of them, steps frames, sets input, reads
// what OnGUI drew, and clears everything between runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static List<GameObject> sceneObjects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<FieldInfo, object> staticSnapshot = new Dictionary<FieldInfo, object>();
		static readonly HashSet<Assembly> snapshotTaken = new HashSet<Assembly>();
		static int loading;
		static float fixedAccumulator;

		/// <summary>What OnGUI drew in the last frame.</summary>
		public static List<GUIDraw> guiDraws = new List<GUIDraw>();

		internal static IEnumerable<GameObject> Live { get { return sceneObjects.Where(g => !g.asset && !g.destroyed); } }

		internal static void Register(GameObject go) { sceneObjects.Add(go); }

		/// <summary>A GameObject kept out of the scene as a prefab asset: its components and the
		/// children parented to it before their components are added get no messages and are not found.</summary>
		public static GameObject Prefab(string name)
		{
			return new GameObject(name) { asset = true };
		}

		/// <summary>Builds a scene as Unity loads one: every field is set, and filled as the serializer
		/// fills it, before any Awake runs.</summary>
		public static void LoadScene(Action build)
		{
			loading++;
			try { build(); }
			finally { loading--; }
			foreach (GameObject go in sceneObjects.ToArray())
			{
				foreach (Component c in go.components) Serializer.Fill(c);
			}
			foreach (GameObject go in Live.ToArray()) AwakeHierarchy(go);
		}

		internal static void Created(Component c)
		{
			if (c is MonoBehaviour && loading == 0) AwakeHierarchy(c.gameObject);
		}

		internal static void AwakeHierarchy(GameObject root)
		{
			if (loading > 0) return;
			foreach (GameObject go in root.transform.Hierarchy().ToArray())
			{
				if (go.asset || !go.activeInHierarchy) continue;
				foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				{
					if (!mb.awoken)
					{
						mb.awoken = true;
						Messages.Call(mb, "Awake");
					}
				}
			}
		}

		internal static void StopCoroutinesIn(GameObject root)
		{
			var inside = new HashSet<GameObject>(root.transform.Hierarchy());
			coroutines.RemoveAll(co => inside.Contains(co.owner.gameObject));
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return Live.ToArray().SelectMany(g => g.GetComponents<MonoBehaviour>());
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && !mb.dying && !mb.gameObject.dying && mb.awoken && mb.isActiveAndEnabled; }

		static void Send(string message)
		{
			foreach (MonoBehaviour mb in Running())
			{
				if (!Runs(mb)) continue;
				StartIfNeeded(mb);
				if (Runs(mb)) Messages.Call(mb, message);
			}
		}

		static void StartIfNeeded(MonoBehaviour mb)
		{
			if (!mb.started)
			{
				mb.started = true;
				Messages.Call(mb, "Start");
			}
		}

		/// <summary>One frame: Start, fixed steps with physics, Update, coroutines, LateUpdate, OnGUI, destroys.</summary>
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				foreach (MonoBehaviour mb in Running()) if (Runs(mb)) StartIfNeeded(mb);
				// Each frame advances time by the fixed Time.frameTime scaled by timeScale. Unity
				// measures the real frame length instead. With frameTime equal to fixedDeltaTime,
				// every frame runs exactly one FixedUpdate at timeScale 1.
				float dt = Time.frameTime * Time.timeScale;
				Time.time += dt;
				Time.timeSinceLevelLoad += dt;
				Time.realtimeSinceStartup += Time.frameTime;
				fixedAccumulator += dt;
				while (fixedAccumulator >= Time.fixedDeltaTime - 1E-06f)
				{
					fixedAccumulator -= Time.fixedDeltaTime;
					Time.inFixedStep = true;
					try
					{
						Send("FixedUpdate");
						Physics.Step(Time.fixedDeltaTime);
					}
					finally { Time.inFixedStep = false; }
				}
				Send("Update");
				foreach (Coroutine co in coroutines.ToArray())
				{
					if (coroutines.Contains(co) && !Advance(co)) coroutines.Remove(co);
				}
				Send("LateUpdate");
				guiDraws.Clear();
				GUI.matrix = new Matrix4x4();
				Send("OnGUI");
				DestroyDue();
				Input.down.Clear();
				Input.mouseUp = new bool[3];
			}
		}

		static bool Advance(Coroutine co)
		{
			return !co.owner.destroyed && co.owner.gameObject.activeInHierarchy && co.routine.MoveNext();
		}

		static void DestroyDue()
		{
			var due = pendingDestroys.Where(p => p.Value <= Time.time + 1E-04f).ToArray();
			foreach (var pair in due)
			{
				pendingDestroys.Remove(pair);
				DestroyNow(pair.Key);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.transform.parent != null) go.transform.SetParentLocal(null);
				foreach (GameObject inner in go.transform.Hierarchy().ToArray())
				{
					foreach (Component c in inner.components.ToArray()) DestroyNow(c);
					inner.destroyed = true;
					sceneObjects.Remove(inner);
				}
				return;
			}
			if (obj is Component comp)
			{
				if (comp is MonoBehaviour mb)
				{
					coroutines.RemoveAll(co => co.owner == (object)mb);
					if (mb.awoken) Messages.Call(mb, "OnDestroy");
				}
				if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
			}
			obj.destroyed = true;
		}

		public static void PressKey(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }

		public static void ReleaseKey(KeyCode key) { Input.held.Remove(key); }

		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

		public static void SetMouseButton(int button, bool held)
		{
			if (Input.mouseHeld[button] && !held) Input.mouseUp[button] = true;
			Input.mouseHeld[button] = held;
		}

		/// <summary>Drops every object without messages, resets the engine, and gives the static
		/// fields of the given assemblies (outside the engine itself) their first values back.</summary>
		public static void ClearScene(params Assembly[] reloaded)
		{
			// Objects are dropped without OnDestroy. Unity sends OnDestroy to awoken scripts when
			// it unloads a scene.
			foreach (GameObject go in sceneObjects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			sceneObjects = new List<GameObject>();
			coroutines = new List<Coroutine>();
			pendingDestroys = new List<KeyValuePair<Object, float>>();
			guiDraws = new List<GUIDraw>();
			fixedAccumulator = 0f;
			Time.time = Time.realtimeSinceStartup = Time.timeSinceLevelLoad = 0f;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = Time.frameTime = 0.02f;
			Input.held.Clear(); Input.down.Clear(); Input.axes.Clear();
			Input.mouseHeld = new bool[3]; Input.mouseUp = new bool[3];
			Input.mousePosition = Input.acceleration = Vector3.zero;
			Input.touches = new Touch[0];
			Screen.width = 1280; Screen.height = 720; Screen.lockCursor = false;
			Random.seed = 0;
			Physics.ignoredLayers.Clear(); Physics.touching.Clear();
			PlayerPrefs.ints.Clear();
			Application.systemLanguage = SystemLanguage.English;
			Application.loadedLevelName = ""; Application.quitRequested = false;
			GUI.color = Color.white; GUI.matrix = new Matrix4x4(); GUI.skin = null;
			RenderSettings.fogDensity = 0f; RenderSettings.fogColor = RenderSettings.ambientLight = new Color(); RenderSettings.skybox = null;
			LightmapSettings.lightmaps = new LightmapData[0];
			AudioSource.playedAtPoint.Clear();
			Debug.log.Clear();
			foreach (Assembly assembly in reloaded.Append(typeof(EngineHost).Assembly)) RestoreStatics(assembly);
		}

		static void RestoreStatics(Assembly assembly)
		{
			IEnumerable<FieldInfo> fields = assembly.GetTypes()
				.Where(t => t.Namespace != "UnityEngine" && !t.ContainsGenericParameters)
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsLiteral && !f.IsInitOnly);
			if (snapshotTaken.Add(assembly))
			{
				foreach (FieldInfo f in fields) staticSnapshot[f] = f.GetValue(null);
				return;
			}
			foreach (FieldInfo f in fields) f.SetValue(null, staticSnapshot[f]);
		}
	}
}
