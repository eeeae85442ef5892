/*
 * Fades the Sprite to black or to clear with a TweenAlpha on the sprite's object, whose finish
 * message comes back to OnFadeFinished here, which calls the stored callback once; FadeOut runs
 * alpha from 0 to 1 and FadeIn from 1 to 0.
 */
using UnityEngine;
using SyreVik.Util.Animation;

namespace SyreVik.Transition
{
	/// <summary>
	/// Fades a full-screen sprite to black or to clear, then calls back.
	/// </summary>
	public class FadeTransition : MonoBehaviour
	{
		public delegate void EventCallback();

		public tk2dSprite Sprite;
		public float Duration = 0.5f;

		private EventCallback mFinishCallback;

		public void FadeOut(EventCallback callback)
		{
			Fade(0f, 1f, callback);
		}

		public void FadeIn(EventCallback callback)
		{
			Fade(1f, 0f, callback);
		}

		private void Fade(float from, float to, EventCallback callback)
		{
			mFinishCallback = callback;

			Color color = Color.black;
			color.a = from;
			// Set first, because TweenAlpha.Begin takes its start alpha from the sprite's current
			// colour.
			Sprite.color = color;

			TweenAlpha tween = TweenAlpha.Begin(Sprite.gameObject, Duration, to);
			tween.Sprite = Sprite;
			tween.eventReceiver = gameObject;
			tween.callWhenFinished = "OnFadeFinished";
		}

		#region Unity message

		private void OnFadeFinished()
		{
			EventCallback callback = mFinishCallback;
			// Cleared before the call, so a callback that starts another fade keeps that fade's
			// new callback.
			mFinishCallback = null;
			if (callback != null)
				callback();
		}

		#endregion
	}
}
