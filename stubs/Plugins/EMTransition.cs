// Stand-in for the EMTransition masking-transition asset: nothing is drawn; enabling its object starts
// the transition, and OnTransitionStart / OnTransitionComplete go to that object as the asset sends them.
using UnityEngine;

public class EMTransition : MonoBehaviour
{
	/// <summary>
	/// Seconds from the start of the transition to its completion.
	/// </summary>
	public float duration = 1f;

	private float mElapsed;
	private bool mIsPlaying;

	void OnEnable()
	{
		mElapsed = 0;
		mIsPlaying = true;
		gameObject.SendMessage("OnTransitionStart", SendMessageOptions.DontRequireReceiver);
	}

	void Update()
	{
		if (!mIsPlaying)
		{
			return;
		}

		mElapsed += Time.deltaTime;
		if (mElapsed >= duration)
		{
			mIsPlaying = false;
			gameObject.SendMessage("OnTransitionComplete", SendMessageOptions.DontRequireReceiver);
		}
	}
}
