// Stand-in for the AppLovin SDK: it shows no ads and reaches no network; each call prints what it
// was asked.
using UnityEngine;

public static class AppLovin
{
	static void Say(string what) => Debug.Log("AppLovin " + what);
	public static void SetSdkKey(string key) => Say("SetSdkKey " + key);
	public static void InitializeSdk() => Say("InitializeSdk");
	public static void PreloadInterstitial() => Say("PreloadInterstitial");
	public static void LoadRewardedInterstitial() => Say("LoadRewardedInterstitial");
	public static void ShowInterstitial() => Say("ShowInterstitial");
	public static void ShowRewardedInterstitial() => Say("ShowRewardedInterstitial");
}
