// Stand-in for the 2D Toolkit's tk2dCamera: marks the UI camera and hands out the Camera on its object.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	/// <summary>
	/// The last tk2dCamera woken up in the scene.
	/// </summary>
	public static tk2dCamera Instance;

	public Camera camera
	{
		get { return GetComponent<Camera>(); }
	}

	void Awake()
	{
		Instance = this;
	}
}
