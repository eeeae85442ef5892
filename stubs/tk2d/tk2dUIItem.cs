// Stand-in for the 2D Toolkit's tk2dUIItem: a touchable item whose events the player or a test raises
// through Press, Drag, Release, HoverOver and HoverOut.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnRelease;
	public event Action OnHoverOver;
	public event Action OnHoverOut;

	public GameObject sendMessageTarget;

	private tk2dUITouch mTouch;

	/// <summary>
	/// The touch that last pressed or dragged this item, in screen pixels.
	/// </summary>
	public tk2dUITouch Touch
	{
		get { return mTouch; }
	}

	#region Stand-in input

	public void Press(Vector2 screenPos)
	{
		mTouch.position = screenPos;
		Raise(OnDown);
	}

	public void Drag(Vector2 screenPos)
	{
		mTouch.position = screenPos;
	}

	public void Release()
	{
		Raise(OnRelease);
	}

	public void HoverOver()
	{
		Raise(OnHoverOver);
	}

	public void HoverOut()
	{
		Raise(OnHoverOut);
	}

	#endregion

	private static void Raise(Action handler)
	{
		if (handler != null)
		{
			handler();
		}
	}
}
