// Stand-in for the Unity engine: the player loop. It keeps the one world of scene objects, sends
// the MonoBehaviour messages (found by reflection on the most derived type, any access level),
// runs a frame in Unity's order and loads the scenes the start program registers.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public const float DeltaTime = 1f / 60f;

		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		internal static int holdAwake;
		internal static double time;
		internal static long frameCount;
		private static bool _inFrame;
		private static string _pendingLevel;

		private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
		private static readonly Dictionary<MethodInfo, Action<Component>> _calls = new Dictionary<MethodInfo, Action<Component>>();

		/// <summary>Registers a scene: its builder makes the scene's objects; Awake is held back while it runs.</summary>
		public static void RegisterScene(string name, Action build) { _scenes[name] = build; }

		/// <summary>Destroys every object and clears time, scenes and assets: a new, empty world.</summary>
		public static void Reset()
		{
			foreach (var go in sceneObjects.ToArray()) MarkDestroyed(go);
			sceneObjects.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			loading.Clear();
			_scenes.Clear();
			Resources.Clear();
			AudioSource.playing.Clear();
			holdAwake = 0;
			time = 0;
			frameCount = 0;
			_inFrame = false;
			_pendingLevel = null;
			Application.loadedLevelName = null;
			Physics.Reset();
			Input.Reset();
			GUI.drawn.Clear();
			GUI.color = Color.white;
		}

		/// <summary>Runs the action with Awake held back, then wakes the scene objects it made.</summary>
		public static void Build(Action build)
		{
			int first = sceneObjects.Count;
			holdAwake++;
			try { build(); }
			finally { holdAwake--; }
			var made = sceneObjects.GetRange(first, sceneObjects.Count - first);
			foreach (var go in made)
				if (go.InScene && go.activeInHierarchy)
					foreach (var c in go.components.ToArray()) Wake(c);
		}

		/// <summary>One frame, in Unity's order.</summary>
		public static void Frame()
		{
			_inFrame = true;
			try
			{
				frameCount++;
				time += DeltaTime;
				RunStarts();
				// FixedUpdate runs exactly once per frame, with the same 1/60 s step as Update,
				// whereas Unity's fixed step (0.02 s by default) may run zero, one or several
				// times in a frame.
				Broadcast("FixedUpdate");
				Physics.Step(DeltaTime);
				Broadcast("Update");
				RunCoroutines(false);
				RunInvokes();
				Animation.AdvanceAll(DeltaTime);
				Broadcast("LateUpdate");
				Render();
				RunCoroutines(true);
				AudioSource.AdvanceAll(DeltaTime);
				RunDestroys();
				RunLoading();
			}
			finally { _inFrame = false; }
			Input.EndFrame();
			if (_pendingLevel != null)
			{
				var level = _pendingLevel;
				_pendingLevel = null;
				LoadNow(level);
			}
		}

		internal static void LoadLevel(string name)
		{
			if (!_scenes.ContainsKey(name)) throw new ArgumentException("No scene registered as " + name);
			if (_inFrame) _pendingLevel = name;
			else LoadNow(name);
		}

		private static void LoadNow(string name)
		{
			foreach (var go in sceneObjects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad && !go.isAsset) DestroyNow(go);
			Application.loadedLevelName = name;
			Build(_scenes[name]);
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (var go in sceneObjects.ToArray())
				if (go.InScene) yield return go;
		}

		// Awake (once) and OnEnable for a component on an active scene object.
		internal static void Wake(Component c)
		{
			if (holdAwake > 0 || Object.IsNull(c) || !c.gameObject.InScene || !c.gameObject.activeInHierarchy) return;
			if (!(c is MonoBehaviour mb))
			{
				c.awoken = true;
				return;
			}
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.enableSent && !Object.IsNull(mb) && mb.gameObject.activeInHierarchy) SendEnable(mb);
		}

		internal static void SendEnable(MonoBehaviour mb)
		{
			mb.enableSent = true;
			Call(mb, "OnEnable");
		}

		internal static void SendDisable(MonoBehaviour mb)
		{
			if (!mb.enableSent) return;
			mb.enableSent = false;
			Call(mb, "OnDisable");
		}

		internal static void Activate(GameObject go)
		{
			if (holdAwake > 0 || !go.InScene || !go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray()) Wake(c);
			foreach (Transform child in go.transform) Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			if (!go.InScene) return;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					SendDisable(mb);
					Stop(mb);
				}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
		}

		private static void Stop(MonoBehaviour mb)
		{
			coroutines.RemoveAll(co => co.owner == (object)mb);
			invokes.RemoveAll(inv => inv.owner == (object)mb);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				go.transform.Detach();
				MarkDestroyed(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.gameObject.activeInHierarchy) SendDisable(mb);
					Stop(mb);
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		private static void MarkDestroyed(GameObject go)
		{
			foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
			foreach (var c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb) Stop(mb);
			}
			go.destroyed = true;
			sceneObjects.Remove(go);
		}

		private static List<MonoBehaviour> LiveBehaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in sceneObjects)
				if (go.InScene && go.activeInHierarchy)
					foreach (var c in go.components)
						if (c is MonoBehaviour mb && mb.enabled && mb.awoken) list.Add(mb);
			return list;
		}

		private static bool Live(MonoBehaviour mb)
		{
			return !Object.IsNull(mb) && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		private static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (var mb in LiveBehaviours())
				{
					if (mb.started || !Live(mb)) continue;
					mb.started = true;
					any = true;
					Call(mb, "Start");
				}
			}
		}

		internal static void Broadcast(string message)
		{
			foreach (var mb in LiveBehaviours())
				if (mb.started && Live(mb)) Call(mb, message);
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (var co in coroutines.ToArray())
			{
				if (Object.IsNull(co.owner) || !co.owner.gameObject.activeInHierarchy) co.done = true;
				else if (co.Ready(endOfFrame)) co.Step();
			}
			coroutines.RemoveAll(co => co.done);
		}

		private static void RunInvokes()
		{
			foreach (var inv in invokes.ToArray())
			{
				if (inv.due > time + 1e-9) continue;
				invokes.Remove(inv);
				if (!Object.IsNull(inv.owner)) FindMethod(inv.owner.GetType(), inv.method).Invoke(inv.owner, null);
			}
		}

		private static void Render()
		{
			var camera = Camera.main;
			Camera.current = camera;
			if (camera != null)
			{
				foreach (var go in SceneObjects())
				{
					if (!go.activeInHierarchy) continue;
					var renderer = go.GetComponent<Renderer>();
					if (renderer == null || !renderer.enabled) continue;
					var view = camera.WorldToViewportPoint(go.transform.position);
					// Only the object's position is tested, and only against the main camera's
					// view, whereas Unity sends OnWillRenderObject for each camera that sees the
					// renderer's bounds.
					if (view.x >= 0 && view.x <= 1 && view.y >= 0 && view.y <= 1 && view.z > 0) go.SendMessage("OnWillRenderObject");
				}
			}
			GUI.drawn.Clear();
			// OnGUI is sent once per frame, whereas Unity sends it once for each GUI event, so at
			// least for a layout pass and a repaint pass.
			Broadcast("OnGUI");
		}

		// An asynchronous load climbs to 0.9 and waits there until its scene may be activated.
		private static void RunLoading()
		{
			foreach (var operation in loading.ToArray())
			{
				// Progress climbs a fixed 0.1 per frame, so a load takes about nine frames to
				// reach 0.9, whatever the scene holds.
				operation.progress = Mathf.Min(operation.progress + 0.1f, 0.9f);
				if (operation.progress < 0.9f || !operation.allowSceneActivation) continue;
				loading.Remove(operation);
				_pendingLevel = operation.level;
				operation.isDone = true;
			}
		}

		private static void RunDestroys()
		{
			foreach (var pending in pendingDestroys.ToArray())
			{
				if (pending.Value > time + 1e-9) continue;
				pendingDestroys.Remove(pending);
				DestroyNow(pending.Key);
			}
		}

		// Message lookup on the most derived type first, any access level.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (_methods.TryGetValue((type, name), out var found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					{
						found = m;
						break;
					}
			_methods[(type, name)] = found;
			return found;
		}

		private static void Call(MonoBehaviour mb, string message)
		{
			var method = FindMethod(mb.GetType(), message);
			if (method == null || method.GetParameters().Length != 0) return;
			if (!_calls.TryGetValue(method, out var call))
			{
				var target = Expression.Parameter(typeof(Component));
				call = Expression.Lambda<Action<Component>>(Expression.Call(Expression.Convert(target, method.DeclaringType), method), target).Compile();
				_calls[method] = call;
			}
			// An exception thrown inside a message leaves Frame and skips the rest of that frame,
			// whereas Unity logs it and goes on with the other scripts.
			call(mb);
		}

		internal static void Send(MonoBehaviour mb, string message, object value)
		{
			var method = FindMethod(mb.GetType(), message);
			if (method == null) return;
			if (method.GetParameters().Length == 0) Call(mb, message);
			else Invoke(method, mb, value);
		}

		private static void Invoke(MethodInfo method, object target, object value)
		{
			try { method.Invoke(target, new[] { value }); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}
}
