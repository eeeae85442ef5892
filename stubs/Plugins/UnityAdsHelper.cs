// Stand-in for the Unity Ads plugin: an ad plays at once and hides on the next frame, with its hide
// callback.
using System;
using UnityEngine;

public static class UnityAdsHelper
{
	/// <summary>
	/// Whether an ad is ready; a test clears it to have none.
	/// </summary>
	public static bool AdAvailable = true;

	public static Action OnHideAdCB;

	public static void Init()
	{
		Debug.Log("Unity Ads: initialised");
	}

	public static bool IsAdAvailable()
	{
		return AdAvailable;
	}

	public static void Show()
	{
		Debug.Log("Unity Ads: showing an ad");
		AdDelivery.Schedule("UnityAd", DeliverAd);
	}

	private static void DeliverAd()
	{
		if (OnHideAdCB != null)
		{
			OnHideAdCB();
		}
	}
}
