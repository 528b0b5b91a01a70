// Stand-in for the Unity engine's physics, plain: rigid bodies under gravity and forces, colliders
// as world-aligned boxes, bodies stopped by colliders without a Rigidbody, trigger enter/stay
// messages, and raycasts against the boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.6f;
	}

	public class Rigidbody : Component
	{
		// A kinematic body has no velocity: going kinematic clears it, and one set while kinematic is dropped.
		private Vector3 _velocity;
		[SerializeField] private bool _isKinematic;
		public Vector3 velocity { get { return _velocity; } set { if (!_isKinematic) _velocity = value; } }
		public bool isKinematic { get { return _isKinematic; } set { _isKinematic = value; if (value) _velocity = Vector3.zero; } }
		public bool useGravity = true;
		public float mass = 1f;
		private Vector3 _pendingVelocity;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: _pendingVelocity += force * (Time.fixedDeltaTime / mass); break;
				case ForceMode.Acceleration: _pendingVelocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: _pendingVelocity += force / mass; break;
				case ForceMode.VelocityChange: _pendingVelocity += force; break;
			}
		}

		internal Vector3 TakePendingVelocity()
		{
			var pending = _pendingVelocity;
			_pendingVelocity = Vector3.zero;
			return pending;
		}
	}

	/// <summary>A box, world-aligned, at center and size scaled by the object.</summary>
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;
		public bool enabled = true;
		public PhysicMaterial material;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
				{
					var body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}

		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

		internal Vector3 HalfSize
		{
			get
			{
				var scale = transform.lossyScale;
				return new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), Mathf.Abs(size.z * scale.z)) * 0.5f;
			}
		}

		internal bool Live { get { return !IsNull(this) && enabled && gameObject.InScene && gameObject.activeInHierarchy; } }

		internal static bool Overlap(Vector3 centerA, Vector3 halfA, Vector3 centerB, Vector3 halfB)
		{
			for (int axis = 0; axis < 3; axis++)
				if (Mathf.Abs(Get(centerA, axis) - Get(centerB, axis)) >= Get(halfA, axis) + Get(halfB, axis)) return false;
			return true;
		}

		internal static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

		internal static Vector3 Set(Vector3 v, int axis, float value)
		{
			if (axis == 0) v.x = value;
			else if (axis == 1) v.y = value;
			else v.z = value;
			return v;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		private static readonly Vector3 DEFAULT_GRAVITY = new Vector3(0f, -9.81f, 0f);
		public static Vector3 gravity = DEFAULT_GRAVITY;
		private static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

		internal static void Reset()
		{
			gravity = DEFAULT_GRAVITY;
			_touching.Clear();
		}

		internal static void Step(float dt)
		{
			var colliders = new List<Collider>();
			var bodies = new List<Rigidbody>();
			foreach (var go in EngineLoop.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.components)
				{
					if (c is Collider collider && collider.enabled) colliders.Add(collider);
					else if (c is Rigidbody body) bodies.Add(body);
				}
			}
			// Rigid bodies are stopped only by these colliders, never by each other, and no
			// OnCollision message is sent. In Unity, two rigid bodies collide and their contacts
			// send collision messages.
			var walls = colliders.FindAll(c => !c.isTrigger && c.attachedRigidbody == null);
			foreach (var body in bodies) Move(body, walls, dt);
			Triggers(colliders);
		}

		// Integrates one body axis by axis; a move into a wall puts it against the wall and stops
		// that axis. A body resting on a wall slows down with the friction of its material.
		private static void Move(Rigidbody body, List<Collider> walls, float dt)
		{
			var pending = body.TakePendingVelocity();
			if (body.isKinematic) return;
			var velocity = body.velocity + pending;
			if (body.useGravity) velocity += gravity * dt;
			var own = body.GetComponent<Collider>();
			bool solid = own != null && own.enabled && !own.isTrigger;
			var position = body.transform.position;
			bool grounded = false;
			for (int axis = 0; axis < 3; axis++)
			{
				float step = Collider.Get(velocity, axis) * dt;
				if (step == 0) continue;
				position = Collider.Set(position, axis, Collider.Get(position, axis) + step);
				if (!solid) continue;
				var half = own.HalfSize;
				var offset = own.WorldCenter - body.transform.position;
				foreach (var wall in walls)
				{
					if (!wall.Live) continue;
					var wallCenter = wall.WorldCenter;
					var wallHalf = wall.HalfSize;
					if (!Collider.Overlap(position + offset, half, wallCenter, wallHalf)) continue;
					float contact = Collider.Get(wallCenter, axis) - Mathf.Sign(step) * (Collider.Get(wallHalf, axis) + Collider.Get(half, axis));
					position = Collider.Set(position, axis, contact - Collider.Get(offset, axis));
					velocity = Collider.Set(velocity, axis, 0f);
					if (axis == 1 && step < 0) grounded = true;
					break;
				}
			}
			if (grounded)
			{
				// Friction comes only from the body's own material, or 0.6 when it has none. Unity
				// combines the materials of both touching colliders, averaging them by default.
				float friction = (own.material != null ? own.material.dynamicFriction : 0.6f) * gravity.magnitude * dt;
				var horizontal = new Vector3(velocity.x, 0f, velocity.z);
				float speed = horizontal.magnitude;
				horizontal = speed <= friction ? Vector3.zero : horizontal * ((speed - friction) / speed);
				velocity = new Vector3(horizontal.x, velocity.y, horizontal.z);
			}
			body.velocity = velocity;
			body.transform.position = position;
		}

		// OnTriggerEnter on the first step a trigger overlaps another collider, OnTriggerStay after.
		private static void Triggers(List<Collider> colliders)
		{
			var touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					if (!a.Live || !b.Live || a.gameObject == b.gameObject) continue;
					var bodyA = a.attachedRigidbody;
					var bodyB = b.attachedRigidbody;
					if ((bodyA == null && bodyB == null) || bodyA == bodyB) continue;
					if (!Collider.Overlap(a.WorldCenter, a.HalfSize, b.WorldCenter, b.HalfSize)) continue;
					touching.Add((a, b));
					string message = _touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
					if (a.Live && b.Live) a.gameObject.SendMessage(message, b);
					if (a.Live && b.Live) b.gameObject.SendMessage(message, a);
				}
			}
			// A pair that no longer overlaps is simply left out of the new set, so OnTriggerExit
			// is never sent, unlike Unity.
			_touching = touching;
		}

		/// <summary>
		/// maxDistance and layerMask have no defaults here, unlike Unity's overloads, and there is
		/// no argument choosing whether triggers are hit. Trigger colliders are hit like any other,
		/// as under Unity's default settings.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			bool hit = false;
			foreach (var go in EngineLoop.SceneObjects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (var c in go.GetComponents<Collider>())
				{
					if (!c.enabled || !Intersect(ray, c, out float distance, out Vector3 normal)) continue;
					if (distance > maxDistance || (hit && distance >= hitInfo.distance)) continue;
					hit = true;
					hitInfo = new RaycastHit { point = ray.GetPoint(distance), normal = normal, distance = distance, collider = c };
				}
			}
			return hit;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		// Slab test against the box; a ray starting inside the box does not hit it.
		private static bool Intersect(Ray ray, Collider c, out float distance, out Vector3 normal)
		{
			var center = c.WorldCenter;
			var half = c.HalfSize;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			normal = Vector3.zero;
			distance = 0;
			for (int axis = 0; axis < 3; axis++)
			{
				float origin = Collider.Get(ray.origin, axis), dir = Collider.Get(ray.direction, axis);
				float min = Collider.Get(center, axis) - Collider.Get(half, axis), max = Collider.Get(center, axis) + Collider.Get(half, axis);
				if (Math.Abs(dir) < 1e-8f)
				{
					if (origin < min || origin > max) return false;
					continue;
				}
				float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
				float enter = Math.Min(t1, t2), exit = Math.Max(t1, t2);
				if (enter > near)
				{
					near = enter;
					normal = Collider.Set(Vector3.zero, axis, -Math.Sign(dir));
				}
				far = Math.Min(far, exit);
			}
			if (near > far || near < 0) return false;
			distance = near;
			return true;
		}
	}
}
