using UnityEngine;

namespace SyreVik.Util.Animation
{
	/// <summary>
	/// Runs a tween over duration seconds in Update, then disables itself and sends
	/// callWhenFinished to eventReceiver.
	/// </summary>
	public abstract class UITweener : MonoBehaviour
	{
		public float duration = 1f;
		public GameObject eventReceiver;
		public string callWhenFinished;

		private float mElapsed = 0f;

		/// <summary>
		/// Gets or adds the tween on go and starts it again.
		/// </summary>
		protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
		{
			T tween = go.GetComponent<T>();
			if (tween == null)
				tween = go.AddComponent<T>();
			tween.duration = duration;
			tween.mElapsed = 0f;
			tween.enabled = true;
			return tween;
		}

		protected abstract void Sample(float factor);

		#region MonoBehaviour method

		void Update()
		{
			mElapsed += Time.deltaTime;
			float factor = Mathf.Clamp01(mElapsed / duration);
			Sample(factor);

			if (factor >= 1f)
			{
				enabled = false;
				if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
					eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
			}
		}

		#endregion
	}
}
