using UnityEngine;

/// <summary>
/// Reads the mouse (the first touch) as a press, its drag and its release, in world units.
/// </summary>
public class TouchDetector
{
	public enum TouchState
	{
		NONE,
		PRESS,
		MOVE,
		RELEASE,
	}

	public struct TouchInfo
	{
		public Vector3 StartPos;
		/// <summary>
		/// Vector3.zero while nothing is pressed.
		/// </summary>
		public Vector3 CurrentPos;
	}

	private Camera mCamera;
	private TouchInfo mTouchInfo;

	public TouchState CurrentState { get; private set; }

	/// <summary>
	/// The layer name is not used: the touch is read from the input alone.
	/// </summary>
	public TouchDetector(Camera camera, string layerName)
	{
		mCamera = camera;
		CurrentState = TouchState.NONE;
	}

	public TouchInfo TouchTest()
	{
		if (Input.GetMouseButtonDown(0))
		{
			CurrentState = TouchState.PRESS;
			mTouchInfo.StartPos = mCamera.ScreenToWorldPoint(Input.mousePosition);
			mTouchInfo.CurrentPos = mTouchInfo.StartPos;
		}
		else if (Input.GetMouseButton(0))
		{
			CurrentState = TouchState.MOVE;
			mTouchInfo.CurrentPos = mCamera.ScreenToWorldPoint(Input.mousePosition);
		}
		else
		{
			CurrentState = Input.GetMouseButtonUp(0) ? TouchState.RELEASE : TouchState.NONE;
			mTouchInfo = new TouchInfo();
		}
		return mTouchInfo;
	}
}
