// Stand-in for the 2D Toolkit's tk2dUITime: the UI's time step, which here is the frame's.
using UnityEngine;

public static class tk2dUITime
{
	public static float deltaTime
	{
		get { return Time.deltaTime; }
	}
}
