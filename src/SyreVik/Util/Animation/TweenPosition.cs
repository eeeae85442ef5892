using UnityEngine;

namespace SyreVik.Util.Animation
{
	/// <summary>
	/// Moves the object's local position from from to to.
	/// </summary>
	public class TweenPosition : UITweener
	{
		public Vector3 from;
		public Vector3 to;

		public static TweenPosition Begin(GameObject go, float duration, Vector3 position)
		{
			TweenPosition tween = Begin<TweenPosition>(go, duration);
			tween.from = go.transform.localPosition;
			tween.to = position;
			return tween;
		}

		protected override void Sample(float factor)
		{
			transform.localPosition = Vector3.Lerp(from, to, factor);
		}
	}
}
