// Stand-in for the 2D Toolkit's tk2dUITouch: the screen position of the touch on a tk2dUIItem.
using UnityEngine;

public struct tk2dUITouch
{
	public Vector2 position;
}
