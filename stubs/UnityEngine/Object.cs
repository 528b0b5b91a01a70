// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object.
// A destroyed object compares equal to null and is false as a bool, as the game relies on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		/// <summary>
		/// Only a GameObject can be cloned here, because a component passed as original fails the
		/// cast. Unity instead clones that component's whole GameObject and returns the matching
		/// component of the copy.
		/// </summary>
		public static Object Instantiate(Object original) { return Clone((GameObject)original); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static void Destroy(Object obj, float t = 0f)
		{
			if (IsNull(obj)) return;
			EngineLoop.pendingDestroys.Add(new KeyValuePair<Object, double>(obj, EngineLoop.time + t));
		}

		public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (var go in EngineLoop.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.components)
					if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (var go in EngineLoop.SceneObjects())
				if (go.activeInHierarchy) list.AddRange(go.GetComponents<T>());
			return list.ToArray();
		}

		// Instantiate: a deep copy of the hierarchy, its components with their public and
		// [SerializeField] fields, every reference into the copied hierarchy pointed at the copy.
		private static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			EngineLoop.holdAwake++;
			GameObject copy;
			try
			{
				copy = CopyObject(original, null, map);
				copy.transform.localPosition = original.transform.position;
				copy.transform.localRotation = original.transform.rotation;
				foreach (var pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component from && !(from is Transform))
						CopyFields(from, (Component)pair.Value, map);
			}
			finally { EngineLoop.holdAwake--; }
			if (copy.activeSelf) EngineLoop.Activate(copy);
			return copy;
		}

		private static GameObject CopyObject(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			// Every copy, the root included, keeps the original's name, whereas Unity appends
			// "(Clone)" to the name of the instantiated root.
			var copy = new GameObject(original.name);
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.activeSelfRaw = original.activeSelf;
			if (parent != null) copy.transform.SetParent(parent, false);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (var c in original.components)
				if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in original.transform)
				CopyObject(child.gameObject, copy.transform, map);
			return copy;
		}

		private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
					if (field.IsInitOnly || typeof(IDictionary).IsAssignableFrom(field.FieldType) || typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
					field.SetValue(to, CopyValue(field.GetValue(from), map));
				}
			}
		}

		private static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
			if (value is Array array)
			{
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			// Any other value is set as it is, so a field holding a class instance is shared with
			// the original. Unity instead serializes a [Serializable] class field into a separate
			// copy for the clone.
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class ColorUsage : Attribute
	{
		public ColorUsage(bool showAlpha) { }
	}
}
