// Stand-ins for the ad service (AdMobController) and the billing service (GooglePurchases).
using System;
using UnityEngine;

public class AdMobController
{
	public static readonly AdMobController Instance = new AdMobController();
	private bool adsOn = true;

	public void toggleAds(bool on)
	{
		adsOn = on;
	}

	/// <summary>Prints instead of showing an ad, and only while ads are on.</summary>
	public void showIntersitial()
	{
		if (adsOn) {
			Console.WriteLine("interstitial ad");
		}
	}
}

/// <summary>Keeps the target that would hear of purchases; no purchase ever completes.</summary>
public static class GooglePurchases
{
	public static GameObject target;

	public static void init(GameObject listener)
	{
		target = listener;
	}

	public static void setTarget(GameObject listener)
	{
		target = listener;
	}
}
