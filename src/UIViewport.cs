/*
 * Fits this camera's viewport to the screen area between two markers seen by a source camera every
 * late frame, scaling orthographic size to match; the camera is off while topLeft is inactive.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	private Camera mCam;
	public float fullSize = 1.0f;

	/// <summary>
	/// Cache the camera.
	/// </summary>
	void Start ()
	{
		mCam = GetComponent<Camera> ();

		if (sourceCamera == null) {
			sourceCamera = Camera.main;
		}
	}

	/// <summary>
	/// Update the camera's viewport rectangle as well as the size, in order to match the source.
	/// </summary>
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null) {
			if (topLeft.gameObject.activeInHierarchy) {
				Vector3 from = sourceCamera.WorldToScreenPoint (topLeft.transform.position);
				Vector3 to = sourceCamera.WorldToScreenPoint (bottomRight.transform.position);

				// Screen y grows upward, so the bottom edge is to.y and height is from.y minus
				// to.y; on 640×960, from (64,864) and to (576,96) give x 0.1, y 0.1, width 0.8,
				// height 0.8.
				Rect rect = new Rect (from.x / Screen.width, to.y / Screen.height,
					          (to.x - from.x) / Screen.width, (from.y - to.y) / Screen.height);

				// Shrinks the size with the viewport height, so fullSize 1 and height 0.8 give
				// 0.8.
				float correct = (fullSize * rect.height);

				if (rect != mCam.rect) {
					mCam.rect = rect;
				}
		
				if (mCam.orthographicSize != correct) {
					mCam.orthographicSize = correct;
				}

				mCam.enabled = true;
			} else {
				mCam.enabled = false;
			}
		}
	}
}
