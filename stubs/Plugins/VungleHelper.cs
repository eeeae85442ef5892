// Stand-in for the Vungle video ad plugin: an ad plays at once and ends on the next frame, with its
// will-show and will-close callbacks.
using System;
using UnityEngine;

public static class VungleHelper
{
	/// <summary>
	/// Whether an ad is ready; a test clears it to have none.
	/// </summary>
	public static bool AdAvailable = true;

	public static Action OnVungleWillShowAdCB;
	public static Action OnVungleWillCloseAdCB;

	public static void Init()
	{
		Debug.Log("Vungle: initialised");
	}

	public static bool IsAdAvailable()
	{
		return AdAvailable;
	}

	public static void playAd(bool incentivized)
	{
		Debug.Log("Vungle: playing an ad");
		AdDelivery.Schedule("VungleAd", DeliverAd);
	}

	private static void DeliverAd()
	{
		if (OnVungleWillShowAdCB != null)
		{
			OnVungleWillShowAdCB();
		}
		if (OnVungleWillCloseAdCB != null)
		{
			OnVungleWillCloseAdCB();
		}
	}
}
