// Stand-in for the Android Native plugin (Play Games sign-in, leaderboards and achievements, AdMob,
// analytics), services that are not rebuilt: connect() signs in, and every call writes one line
// saying what it was given.
using System;
using UnityEngine;

public class SA_Singleton<T> where T : new ()
{
	public static T instance { get; } = new T ();
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayConnection
{
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	/// <summary>
	/// Signs in at once and always succeeds in this stub, whereas a real Play Games sign-in goes
	/// through the service and can fail or be cancelled.
	/// </summary>
	public void connect ()
	{
		state = GPConnectionState.STATE_CONNECTED;
		Console.WriteLine ("Play Games: signed in");
	}
}

public class GooglePlayManager
{
	public void showLeaderBoardsUI () => Console.WriteLine ("Play Games: leaderboards shown");

	public void SubmitScoreById (string leaderboardId, int score) => Console.WriteLine ($"Play Games: {score} submitted to {leaderboardId}");

	public void UnlockAchievementById (string achievementId) => Console.WriteLine ($"Play Games: {achievementId} unlocked");

	public void ResetAllAchievements () => Console.WriteLine ("Play Games: all achievements reset");
}

public class AndroidGoogleAnalytics
{
	public void StartTracking () => Console.WriteLine ("Analytics: tracking started");
}

public enum GADBannerSize { BANNER }

public class GoogleMobileAdBanner
{
	public void Show () => Console.WriteLine ("AdMob: banner shown");
}

public class AndroidAdMobController
{
	string interstitialUnit;

	public void Init (string bannerUnit) => Console.WriteLine ($"AdMob: started with banner unit {bannerUnit}");

	public GoogleMobileAdBanner CreateAdBanner (TextAnchor anchor, GADBannerSize size)
	{
		Console.WriteLine ($"AdMob: {size} banner created at {anchor}");
		return new GoogleMobileAdBanner ();
	}

	public void SetInterstisialsUnitID (string unit)
	{
		interstitialUnit = unit;
		Console.WriteLine ($"AdMob: interstitial unit {unit}");
	}

	public void StartInterstitialAd () => Console.WriteLine ($"AdMob: interstitial {interstitialUnit} started");

	public void LoadInterstitialAd () => Console.WriteLine ($"AdMob: interstitial {interstitialUnit} loaded");

	public void ShowInterstitialAd () => Console.WriteLine ($"AdMob: interstitial {interstitialUnit} shown");
}
