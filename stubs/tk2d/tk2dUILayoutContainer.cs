// Stand-in for the 2D Toolkit's tk2dUILayoutContainer: a layout that holds the size of its content and
// tells its listeners when that changes.
using System;
using UnityEngine;

public class tk2dUILayoutContainer : tk2dUILayout
{
	public event Action OnChangeContent;

	private Vector2 mInnerSize;

	public Vector2 GetInnerSize()
	{
		return mInnerSize;
	}

	public void SetInnerSize(Vector2 size)
	{
		mInnerSize = size;
		Action handler = OnChangeContent;
		if (handler != null)
		{
			handler();
		}
	}
}
