// Stand-in for the Unity engine (UnityEngine): objects, components and their lifecycle, plain.
// Only the members the game's scripts call, plus the host side in EngineHost.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }
		internal bool destroyed;
		internal bool dying;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj is null || obj.destroyed) return;
			if (t <= 0f) obj.dying = true;
			EngineHost.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			go.transform.root.gameObject.keptOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type)
		{
			return EngineHost.Live.Where(g => g.activeInHierarchy && !g.dying)
				.SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool asset;
		internal bool keptOnLoad;
		internal bool selfActive = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; internal set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			EngineHost.Register(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public bool activeSelf { get { return selfActive; } }

		public bool activeInHierarchy
		{
			get { return selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			selfActive = value;
			if (value) EngineHost.AwakeHierarchy(this);
			else EngineHost.StopCoroutinesIn(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type needed in new[] { req.m_Type0, req.m_Type1 })
				{
					if (needed != null && GetComponent(needed) == null) AddComponent(needed);
				}
			}
			if (type == typeof(RectTransform)) return transform.ToRect();
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			Serializer.Fill(c);
			EngineHost.Created(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }

		public Component[] GetComponentsInChildren(Type type)
		{
			var found = new List<Component>();
			foreach (GameObject g in transform.Hierarchy())
			{
				found.AddRange(g.components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentsInChildren(typeof(T)).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }

		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour mb) Messages.Call(mb, methodName);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		[SerializeField] private bool m_Enabled = true;
		/// <summary>
		/// Setting enabled here only stores the flag; Unity also calls OnEnable or OnDisable when
		/// the value changes on an active object, and this stub calls neither.
		/// </summary>
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			if (routine.MoveNext()) EngineHost.coroutines.Add(co);
			return co;
		}

		public void StopCoroutine(Coroutine routine) { EngineHost.coroutines.Remove(routine); }
		public void StopAllCoroutines() { EngineHost.coroutines.RemoveAll(co => co.owner == (object)this); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// This stub holds at most two required types and has only one- and two-type constructors;
		/// Unity's attribute also takes a third type.
		/// </summary>
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}

	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class NotConvertedAttribute : Attribute { }
	public class NotRenamedAttribute : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
