// Stand-in for the 2D Toolkit's tk2dUIScrollbar: a 0..1 value that tells its listeners when it moves.
using System;
using UnityEngine;

public class tk2dUIScrollbar : MonoBehaviour
{
	/// <summary>
	/// How far ScrollUpFixed and ScrollDownFixed move the value.
	/// </summary>
	public float scrollStep = 0.1f;

	public event Action<tk2dUIScrollbar> OnScroll;

	private float mValue;

	/// <summary>
	/// Clamped to 0..1; OnScroll is raised when the value changes.
	/// </summary>
	public float Value
	{
		get { return mValue; }
		set
		{
			value = Mathf.Clamp01(value);
			if (value != mValue)
			{
				mValue = value;
				Action<tk2dUIScrollbar> handler = OnScroll;
				if (handler != null)
				{
					handler(this);
				}
			}
		}
	}

	public void SetScrollPercentWithoutEvent(float percent)
	{
		mValue = Mathf.Clamp01(percent);
	}

	public void ScrollUpFixed()
	{
		Value -= scrollStep;
	}

	public void ScrollDownFixed()
	{
		Value += scrollStep;
	}
}
