using UnityEngine;

/// <summary>
/// Attaching this script to a camera and linking them to another camera and two transforms
/// will result in the camera's rectangle being adjusted to only cover the area of the screen
/// bounded by those two points.
/// This is a great way to create a multi-resolution UI that works on any screen size.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	
	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();

		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update the camera's rectangle and the orthographic size.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// While topLeft is inactive the viewport camera is turned off rather than given a
			// stale rect.
			if (topLeft.gameObject.activeInHierarchy)
			{
				// Screen y grows upward, so bottomRight supplies the rect's lower edge and topLeft
				// its left edge.
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Calculate the normalized rect, taking the screen width and height into consideration
				Rect rect = new Rect(tl.x / Screen.width,
					br.y / Screen.height,
					(br.x - tl.x) / Screen.width,
					(tl.y - br.y) / Screen.height);

				// Orthographic size follows the rect's share of screen height; with fullSize 1, a
				// rect covering half the screen height gives size 0.5.
				float size = fullSize * rect.height;

				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;
				mCam.enabled = true;
			}
			else
			{
				mCam.enabled = false;
			}
		}
	}
}
