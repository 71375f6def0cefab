// Plain stand-ins for the AppLovin and Chartboost ad SDKs: there is no ad network here, so each call
// prints what it would show. A rewarded video asked for is ready one second of game time later.
using System.Collections.Generic;
using UnityEngine;

public static class AppLovin
{
	public static void SetSdkKey(string sdkKey) => Debug.Log("AppLovin: SDK key set");
	public static void InitializeSdk() => Debug.Log("AppLovin: SDK initialised");
	public static void ShowInterstitial() => Debug.Log("AppLovin: interstitial shown");
}

public static class ChartboostAndroid
{
	internal static readonly Dictionary<string, double> requests = new Dictionary<string, double>();

	public static void cacheRewardedVideo(string location) => requests.TryAdd(location, Engine.now);
	public static bool hasCachedRewardedVideo(string location) => requests.TryGetValue(location, out var asked) && Engine.now + 1e-6 >= asked + 1;

	/// <summary>A cached video is shown once.</summary>
	public static void showRewardedVideo(string location)
	{
		if (hasCachedRewardedVideo(location) && requests.Remove(location))
			Debug.Log("Chartboost: rewarded video shown at " + location);
	}

	public static void showInterstitial(string location) => Debug.Log("Chartboost: interstitial shown at " + location);
}
