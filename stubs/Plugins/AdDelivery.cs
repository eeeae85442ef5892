// Helper of the ad stand-ins (VungleHelper, UnityAdsHelper): plays an ad's callbacks on the frame after
// the ad was asked for, since the game sets the callbacks just after asking.
using System;
using UnityEngine;

public class AdDelivery : MonoBehaviour
{
	private Action mDeliver;

	/// <summary>
	/// Makes an object whose next Update calls deliver once and destroys the object.
	/// </summary>
	public static void Schedule(string name, Action deliver)
	{
		AdDelivery delivery = new GameObject(name).AddComponent<AdDelivery>();
		delivery.mDeliver = deliver;
	}

	void Update()
	{
		Action deliver = mDeliver;
		mDeliver = null;
		Destroy(gameObject);
		if (deliver != null)
		{
			deliver();
		}
	}
}
