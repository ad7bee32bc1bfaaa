// Stand-in for the Unity engine: its serializer's rules for new components and Instantiate, and
// the calling of script messages by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	internal static class Serializer
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] fields;
			if (!fieldCache.TryGetValue(type, out fields))
			{
				var list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					list.AddRange(t.GetFields(Declared).Where(f => !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0
						&& (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType)));
				}
				fieldCache[type] = fields = list.ToArray();
			}
			return fields;
		}

		static bool Serializable(Type t)
		{
			// Arrays of arrays and, in the next line, lists of lists pass this test, though
			// Unity's serializer does not serialize either.
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			// Value types outside the UnityEngine namespace are rejected even when marked
			// Serializable, because IsPlainClass accepts classes only; Unity serializes custom
			// structs that carry the Serializable attribute.
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Namespace == "UnityEngine") || IsPlainClass(t);
		}

		static bool IsPlainClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
				&& !typeof(Object).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		/// <summary>Null strings become "", null arrays and lists empty, null plain classes new.</summary>
		internal static void Fill(object target, int depth = 0)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				Type t = f.FieldType;
				object value = f.GetValue(target);
				if (value is IList items && !(value is string))
				{
					foreach (object item in items) if (item != null && IsPlainClass(item.GetType())) Fill(item, depth + 1);
				}
				if (value != null) { if (IsPlainClass(t)) Fill(value, depth + 1); continue; }
				if (t == typeof(string)) f.SetValue(target, "");
				else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType) f.SetValue(target, Activator.CreateInstance(t));
				else if (IsPlainClass(t))
				{
					object created = Activator.CreateInstance(t, true);
					Fill(created, depth + 1);
					f.SetValue(target, created);
				}
			}
		}

		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
			{
				f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			if (value is Object obj)
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			object instance = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, instance, map);
			return instance;
		}
	}

	internal static class Cloner
	{
		/// <summary>Copies the whole hierarchy, points references inside it at the copies, then runs Awake.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyObject(source, null, map);
			foreach (var pair in map.ToArray())
			{
				if (pair.Key is Component && !(pair.Key is Transform)) Serializer.CopyFields(pair.Key, pair.Value, map);
			}
			root.name = source.name + "(Clone)";
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			EngineHost.AwakeHierarchy(root);
			return map[original];
		}

		static GameObject CopyObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, selfActive = source.selfActive };
			if (source.transform is RectTransform sourceRect)
			{
				RectTransform rect = copy.transform.ToRect();
				rect.anchoredPosition = sourceRect.anchoredPosition;
				rect.sizeDelta = sourceRect.sizeDelta;
			}
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParentLocal(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component made = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform)
			{
				CopyObject(child.gameObject, copy.transform, map);
			}
			return copy;
		}
	}

	internal static class Messages
	{
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		/// <summary>Finds the message on the most derived type that declares it, whatever its access.</summary>
		internal static MethodInfo Find(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo method;
			if (!cache.TryGetValue(key, out method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				cache[key] = method;
			}
			return method;
		}

		internal static bool Call(MonoBehaviour target, string name, object argument = null)
		{
			MethodInfo method = Find(target.GetType(), name);
			if (method == null) return false;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				// The script's exception is rethrown with its own stack trace, so it stops
				// whatever sent the message; Unity logs an exception thrown from a script message
				// and carries on.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
	}
}
