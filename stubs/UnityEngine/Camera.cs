// Stand-in for the Unity engine: Camera, plain. Every camera projects orthographically, looking
// along its transform's forward, over its rect of the screen.
namespace UnityEngine
{
	/// <summary>
	/// Every camera projects orthographically here, with no fieldOfView or orthographic switch,
	/// whereas a Unity camera is perspective unless set to orthographic.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float nearClipPlane = 0.3f;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (var go in EngineLoop.SceneObjects())
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					var camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled) return camera;
				}
				return null;
			}
		}

		/// <summary>The camera rendering now: the main camera during the render pass.</summary>
		public static Camera current { get; internal set; }

		public float aspect { get { return rect.width * Screen.width / (rect.height * Screen.height); } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			var local = new Vector3((position.x - 0.5f) * 2f * orthographicSize * aspect, (position.y - 0.5f) * 2f * orthographicSize, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var view = WorldToViewportPoint(position);
			return new Vector3((rect.x + view.x * rect.width) * Screen.width, (rect.y + view.y * rect.height) * Screen.height, view.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var view = new Vector3((position.x / Screen.width - rect.x) / rect.width, (position.y / Screen.height - rect.y) / rect.height, position.z);
			return ViewportToWorldPoint(view);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			var origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, transform.rotation * Vector3.forward);
		}
	}
}
