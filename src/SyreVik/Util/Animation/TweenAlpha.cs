using UnityEngine;

namespace SyreVik.Util.Animation
{
	/// <summary>
	/// Fades the alpha of Sprite from from to to.
	/// </summary>
	public class TweenAlpha : UITweener
	{
		public float from = 1f;
		public float to = 1f;
		public tk2dSprite Sprite;

		/// <summary>
		/// Without a Sprite set, the tk2dSprite on go is the one faded.
		/// </summary>
		public static TweenAlpha Begin(GameObject go, float duration, float alpha)
		{
			TweenAlpha tween = Begin<TweenAlpha>(go, duration);
			if (tween.Sprite == null)
				tween.Sprite = go.GetComponent<tk2dSprite>();
			tween.from = tween.Sprite != null ? tween.Sprite.color.a : alpha;
			tween.to = alpha;
			return tween;
		}

		protected override void Sample(float factor)
		{
			Color color = Sprite.color;
			color.a = Mathf.Lerp(from, to, factor);
			Sprite.color = color;
		}
	}
}
