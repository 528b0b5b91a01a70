// Stand-in for the Unity engine: GameObject, Component, Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfRaw = true;
		internal bool isAsset;
		internal bool keptOnLoad;
		private readonly Transform _transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			_transform = (Transform)AddComponent(typeof(Transform));
			EngineLoop.sceneObjects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfRaw; } }

		public bool activeInHierarchy
		{
			get
			{
				var parent = _transform.parent;
				return activeSelfRaw && (ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy);
			}
		}

		internal bool InScene { get { return !destroyed && !isAsset; } }

		public void SetActive(bool value)
		{
			if (activeSelfRaw == value) return;
			bool wasActive = activeInHierarchy;
			activeSelfRaw = value;
			if (!wasActive && activeInHierarchy) EngineLoop.Activate(this);
			else if (wasActive && !activeInHierarchy) EngineLoop.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			if (!(component is Transform) && activeInHierarchy) EngineLoop.Wake(component);
			return component;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in components)
				if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			var all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			Collect(this, list);
			return list.ToArray();
		}

		private static void Collect<T>(GameObject go, List<T> list)
		{
			if (!go.activeInHierarchy) return;
			foreach (var c in go.components)
				if (c is T t) list.Add(t);
			foreach (Transform child in go.transform) Collect(child.gameObject, list);
		}

		public T GetComponentInParent<T>()
		{
			for (var t = _transform; !ReferenceEquals(t, null); t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (var c in t.gameObject.components)
					if (c is T found) return found;
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value = null)
		{
			// When no behaviour has the method, nothing happens, whereas Unity's default
			// RequireReceiver option logs an error.
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb && !IsNull(mb)) EngineLoop.Send(mb, methodName, value);
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined simply finds nothing here, whereas Unity throws for a tag
			// not set up in the tag manager.
			foreach (var go in EngineLoop.SceneObjects())
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (var go in EngineLoop.SceneObjects())
				if (go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken;

		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		[SerializeField] private bool _enabled = true;
		internal bool enableSent;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb && awoken && gameObject.InScene && gameObject.activeInHierarchy)
				{
					if (value) EngineLoop.SendEnable(mb);
					else EngineLoop.SendDisable(mb);
				}
			}
		}

		public bool isActiveAndEnabled { get { return !IsNull(this) && _enabled && gameObject.activeInHierarchy; } }
	}
}
