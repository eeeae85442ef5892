// Stand-in for the 2D Toolkit's tk2dUIManager: the per-frame input hub that UI controls subscribe to,
// made on demand.
using System;
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
	private static tk2dUIManager sInstance;

	/// <summary>
	/// Raised in every frame's Update.
	/// </summary>
	public event Action OnInputUpdate;
	/// <summary>
	/// Raised in Update with the mouse wheel axis when it is not 0.
	/// </summary>
	public event Action<float> OnScrollWheelChange;

	/// <summary>
	/// The live manager; a new object "tk2dUIManager" holds one when none lives.
	/// </summary>
	public static tk2dUIManager Instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();
			}
			return sInstance;
		}
	}

	/// <summary>
	/// The live manager, or null; never makes one.
	/// </summary>
	public static tk2dUIManager Instance__NoCreate
	{
		get { return sInstance; }
	}

	public Camera GetUICameraForControl(GameObject control)
	{
		return tk2dCamera.Instance.camera;
	}

	/// <summary>
	/// Items here hold no presses of their own, so there is nothing to clear.
	/// </summary>
	public void OverrideClearAllChildrenPresses(tk2dUIItem item)
	{
	}

	void Awake()
	{
		sInstance = this;
	}

	void Update()
	{
		// Copies first: handlers unsubscribe themselves while the event runs.
		Action inputUpdate = OnInputUpdate;
		if (inputUpdate != null)
		{
			inputUpdate();
		}

		float wheel = Input.GetAxis("Mouse ScrollWheel");
		Action<float> wheelChange = OnScrollWheelChange;
		if (wheel != 0 && wheelChange != null)
		{
			wheelChange(wheel);
		}
	}
}
