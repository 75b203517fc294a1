// Stand-ins for the ad networks the game calls: Unity Ads, Heyzap and an AdMob controller. No ad is
// fetched or shown: each network answers as AdViewer.next says the viewer did, and logs what it shows.
using System;
using UnityEngine;

/// <summary>What the viewer of the next ad does: "finished", "skipped", "failed", or "none" when no
/// ad is ready. The start and the tests choose it.</summary>
public static class AdViewer
{
	public static string next = "finished";
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static void Initialize (string gameId) { Debug.Log ("Unity Ads initialized: " + gameId); }

		public static void Show (string placementId) { Show (placementId, new ShowOptions ()); }

		public static void Show (string placementId, ShowOptions showOptions)
		{
			ShowResult result = AdViewer.next == "finished" ? ShowResult.Finished : AdViewer.next == "skipped" ? ShowResult.Skipped : ShowResult.Failed;
			Debug.Log ("Unity Ads " + placementId + ": " + result);
			if (showOptions.resultCallback != null)
				showOptions.resultCallback (result);
		}
	}
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start (string publisherId, int options) { Debug.Log ("Heyzap started: " + publisherId); }
	}

	public static class HZInterstitialAd
	{
		public static void show ()
		{
			if (AdViewer.next != "none")
				Debug.Log ("Heyzap interstitial shown");
		}
	}

	public static class HZVideoAd
	{
		static bool fetched;

		public static void Fetch () { fetched = true; }

		public static bool IsAvailable () { return fetched && AdViewer.next != "none"; }

		public static void Show ()
		{
			fetched = false;
			Debug.Log ("Heyzap video: " + AdViewer.next);
		}
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener (string state, string tag);

		static bool fetched;
		static string outcome;

		public static void Fetch () { fetched = true; }

		public static void fetch () { Fetch (); }

		public static bool isAvailable () { return fetched && AdViewer.next != "none"; }

		public static void show ()
		{
			fetched = false;
			outcome = AdViewer.next == "finished" ? "incentivized_result_complete" : AdViewer.next == "skipped" ? "incentivized_result_incomplete" : "fetched_failed";
			Debug.Log ("Heyzap incentivized video: " + outcome);
		}

		/// <summary>The outcome of the video shown reaches the listener set after show(), as it
		/// would once the video closes.</summary>
		public static void setDisplayListener (AdDisplayListener listener)
		{
			string state = outcome;
			outcome = null;
			if (state != null)
				listener (state, "");
		}
	}
}

public enum GoogleGender
{
	Male
}

public enum AndroidMonth
{
	MARCH
}

public enum GADBannerSize
{
	SMART_BANNER
}

public class SA_Singleton<T> where T : class, new()
{
	static T _instance;

	public static T instance { get { return _instance ?? (_instance = new T ()); } }
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	bool interstitialLoaded;

	public void Init (string bannersUnitId) { Debug.Log ("AdMob initialized: " + bannersUnitId); }

	public void SetInterstisialsUnitID (string unitId) { }

	public void SetGender (GoogleGender gender) { }

	public void AddKeyword (string keyword) { }

	public void SetBirthday (int year, AndroidMonth month, int day) { }

	public void TagForChildDirectedTreatment (bool tagForChildDirectedTreatment) { }

	public void StartInterstitialAd () { }

	public void LoadInterstitialAd () { interstitialLoaded = AdViewer.next != "none"; }

	/// <summary>Shows only a loaded interstitial, which it uses up.</summary>
	public void ShowInterstitialAd ()
	{
		if (interstitialLoaded)
			Debug.Log ("AdMob interstitial shown");
		interstitialLoaded = false;
	}

	public GoogleMobileAdBanner CreateAdBanner (TextAnchor anchor, GADBannerSize size) { return new GoogleMobileAdBanner (); }
}

/// <summary>An object, so that it can be set in the inspector and tested against null as one.</summary>
public class GoogleMobileAdBanner : UnityEngine.Object
{
	public bool IsOnScreen { get; private set; }

	public void Show () { IsOnScreen = true; }

	public void Hide () { IsOnScreen = false; }
}
