// Stand-in for the 2D Toolkit's tk2dUILayout: a resizable area that only reports how its corners moved.
using System;
using UnityEngine;

public class tk2dUILayout : MonoBehaviour
{
	/// <summary>
	/// Raised by Reshape with the moves of the lower-left and upper-right corners.
	/// </summary>
	public event Action<Vector3, Vector3> OnReshape;

	/// <summary>
	/// There are no child layouts to move here, so updateChildren changes nothing.
	/// </summary>
	public void Reshape(Vector3 dMin, Vector3 dMax, bool updateChildren)
	{
		Action<Vector3, Vector3> handler = OnReshape;
		if (handler != null)
		{
			handler(dMin, dMax);
		}
	}
}
