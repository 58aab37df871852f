using UnityEngine;

/// <summary>
/// Parent this script to a camera you wish to be constrained to an area defined by two transforms.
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

	// Use this for initialization
	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	// Update is called once per frame
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
				// Normalized viewport rect from screen points. Screen y grows upward, so
				// bottomRight gives the origin. For example, tl (100,500) and br (300,200) on
				// 800x600 give (0.125, 0.333, 0.25, 0.5).
				Rect scr = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
				// Scaling by the rect height keeps world units per pixel constant.
				float orSize = fullSize * scr.height;
				if (scr != mCam.rect)
					mCam.rect = scr;
				if (mCam.orthographicSize != orSize)
					mCam.orthographicSize = orSize;
				mCam.enabled = true;
			}
			else
			{
				// The camera stays off while topLeft is inactive.
				mCam.enabled = false;
			}
		}

	}
}
