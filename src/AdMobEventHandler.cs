/*
 * Static handlers for banner and interstitial ad events; each ignores its event args and only logs
 * which handler ran and the runtime type of the sender.
 */
using System;
using UnityEngine;

/// <summary>
/// Reports each AdMob banner and interstitial event.
/// </summary>
public static class AdMobEventHandler
{
	/// <summary>
	/// A line reads like "HandleAdOpened event received from InterstitialAd", the form the tests
	/// match.
	/// </summary>
	static void Report(string handler, object sender)
	{
		Debug.Log (handler + " event received from " + sender.GetType ().Name);
	}

	public static void HandleAdLoaded(object sender, EventArgs args)
	{
		Report ("HandleAdLoaded", sender);
	}

	public static void HandleAdFailedToLoad(object sender, EventArgs args)
	{
		Report ("HandleAdFailedToLoad", sender);
	}

	public static void HandleAdOpened(object sender, EventArgs args)
	{
		Report ("HandleAdOpened", sender);
	}

	public static void HandleAdClosing(object sender, EventArgs args)
	{
		Report ("HandleAdClosing", sender);
	}

	public static void HandleAdClosed(object sender, EventArgs args)
	{
		Report ("HandleAdClosed", sender);
	}

	public static void HandleAdLeftApplication(object sender, EventArgs args)
	{
		Report ("HandleAdLeftApplication", sender);
	}
}
