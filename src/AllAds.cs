/*
 * Keeps one persistent ad and analytics object alive across scene loads and sends the game's ad
 * requests to Unity Ads, Heyzap and AdMob, the last through the AndroidAdMobController singleton.
 * Start sets up each network once, starts a Google Analytics session if a GoogleAnalyticsV4
 * component exists, prepares an interstitial and shows a bottom banner. Several show methods first
 * read the "NoAds" PlayerPrefs string and return early when it equals "true". Rewarded flows
 * report their outcome by cloning the GameController's popup prefab, filling it through
 * PopUp.setPopUp and parenting it under the GameController.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class AllAds : MonoBehaviour {
	/// <summary>
	/// Used only in Start: the banner ID goes to Init and the interstitial ID to
	/// SetInterstisialsUnitID.
	/// </summary>
	private const string MY_BANNERS_AD_UNIT_ID  = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	private const string MY_INTERSTISIALS_AD_UNIT_ID  = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
	
	/// <summary>
	/// Static, so it outlives destroyed copies: the first AllAds to run Awake sets it, and every
	/// later copy sees true and destroys its own GameObject.
	/// </summary>
	static bool isLoaded = false;
	protected static AllAds _instance;
	public GoogleMobileAdBanner banner;
	public GoogleAnalyticsV4 GA;
	
	/// <summary>
	/// Looks up an AllAds in the scene the first time it is read and caches it; Awake never assigns
	/// _instance, so the result is null if no AllAds exists yet.
	/// </summary>
	public static AllAds Instance
	 {
         get
         {
             if(_instance == null)
             {
                 _instance = GameObject.FindObjectOfType(typeof(AllAds)) as AllAds;
             }
              
             return _instance; 
         }
     }
	
	public bool isBannerOnScreen(){
		return banner.IsOnScreen;
	}
	
	void Awake() {
		if(!isLoaded) {
			// DontDestroyOnLoad keeps this object, with its banner reference, when another scene
			// loads.
			DontDestroyOnLoad(gameObject);
			isLoaded = true;
		} else {
			Destroy(gameObject);
		}
    }
	
	// Use this for initialization
	public void Start () {
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		
		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
	
		// Prefetches Heyzap video and incentivized ads so that later isAvailable checks can
		// succeed.
		HeyzappFetch ();
		
		//----------------------------------------------
		// Initialize New Google Analytics SDK v4
		//----------------------------------------------
		GA = GameObject.FindObjectOfType<GoogleAnalyticsV4>();
	
		// Start session
		if (GA != null){
			// The chained assignment gives the Android, iOS and other-platform fields one shared
			// tracking code; name, version and bundle identifier are read from the player settings
			// before the session starts.
			GA.androidTrackingCode  = GA.IOSTrackingCode = GA.otherTrackingCode = "UA-XXXXXXXX-X";
			GA.productName = Application.productName;
			GA.bundleVersion = Application.version;
			GA.bundleIdentifier = Application.bundleIdentifier;
			GA.StartSession();
			GA.LogScreen("Home Screen");
		}
		
		//AD - Start
		 // Single initialization
        SA_Singleton<AndroidAdMobController>.instance.Init(MY_BANNERS_AD_UNIT_ID);
		SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);
        SA_Singleton<AndroidAdMobController>.instance.SetGender(GoogleGender.Male);
        SA_Singleton<AndroidAdMobController>.instance.AddKeyword("game");
        SA_Singleton<AndroidAdMobController>.instance.SetBirthday(1989, AndroidMonth.MARCH, 18);
        SA_Singleton<AndroidAdMobController>.instance.TagForChildDirectedTreatment(false);


       StartInterstitialAd();
       
	   // A banner assigned in the inspector is reused; otherwise one is created before showBanner
	   // dereferences it.
	   if(banner == null) {
		   createBanner ();
		}
	   showBanner();
	   
       // Stops the device screen from dimming or sleeping while the game runs.
       Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	public void createBanner() {
		Debug.Log ("createBanner Banner");
		//create a banner
		if(banner == null) {
           // The banner is anchored at the bottom centre and uses the smart size.
           banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
		}
	}
	
	public void showBanner() {
		// Only the exact string "true" hides ads here; a missing key or any other value lets the
		// banner show.
		if(PlayerPrefs.GetString("NoAds") == "true")
				return;
			
		banner.Show();
		Debug.Log ("Showing Banner");
	}
	
	/// <summary>
	/// Same as showBanner but without the NoAds check.
	/// </summary>
	public void showBannerNew() {
		banner.Show();
		Debug.Log ("Showing Banner");
	}
	
	public void hideBanner() {
		Debug.Log ("hideBanner Banner");
		banner.Hide();
	}

    private void StartInterstitialAd() {
        SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
        LoadInterstitialAd();
    }

    private void LoadInterstitialAd() {
        SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
    }

    public void ShowInterstitialAd() {
		if(PlayerPrefs.GetString("NoAds") == "true")
				return;
    	
		SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
        // Requests the next interstitial right after showing one, so that a later call has an ad
        // ready.
        LoadInterstitialAd();
    }

    public void RandomAdsShow() {
		// Delegates to ShowHeyzApp, so the NoAds check still applies.
		ShowHeyzApp ();
    }
	
	 public void RandomIncentivizedAdsShow() {
		// Range with ints excludes the upper bound, giving 0 to 5: values 1, 2 and 3 (three of
		// six) go to Unity Ads, while 0, 4 and 5 go to Heyzap.
		int randomT = UnityEngine.Random.Range(0,6);
		if(randomT > 0 && randomT < 4 ) {
			showUnityAdRewarded();
		} else {
			IncentivizedHeyApp();
		}
    }

    public void ShowUnityAds() {

		if(PlayerPrefs.GetString("NoAds") == "true")
				return;
					
        // Shows the Unity Ads placement "video" with no result callback and no reward.
        Advertisement.Show("video");
    }
	
	public void showUnityAdRewarded() {
		// Show Ad with result response
		Advertisement.Show("rewardedVideo", new ShowOptions {
			resultCallback = result => {
				// The ShowResult is matched by its name: Finished passes "addreward" to the popup,
				// while Skipped and Failed pass "ok". Each branch finds the GameController, clones
				// its popup prefab and parents the clone with worldPositionStays false, so it
				// keeps its local UI layout.
				if(result.ToString() == "Finished"){
					GameController gameController = FindObjectOfType<GameController>();
					GameObject popup = gameController.popup;
					GameObject go = Instantiate(popup);
					go.GetComponent<PopUp>().setPopUp("Video Reward", "You have been rewarded with 100 Cash.", "CONTINUE", "addreward");
					go.name = "VideoCompleted";
					go.gameObject.transform.SetParent(gameController.gameObject.transform, false);
				}
				if(result.ToString() == "Skipped"){
					
					GameController gameController = FindObjectOfType<GameController>();
					GameObject popup = gameController.popup;
					GameObject go = Instantiate(popup);
					go.GetComponent<PopUp>().setPopUp("Video Skipped", "You have skipped the video.", "CONTINUE", "ok");
					go.name = "VideoSkipped";
					go.gameObject.transform.SetParent(gameController.gameObject.transform, false);
				}
				if(result.ToString() == "Failed"){
					
					GameController gameController = FindObjectOfType<GameController>();
					GameObject popup = gameController.popup;
					GameObject go = Instantiate(popup);
					go.GetComponent<PopUp>().setPopUp("Connection Failure", "Check your internet connection!", "CONTINUE", "ok");
					go.name = "VideoFailure";
					go.gameObject.transform.SetParent(gameController.gameObject.transform, false);
				}
			}
		});
	}
	
	public void HeyzappFetch() {
		Heyzap.HZVideoAd.Fetch();
		Heyzap.HZIncentivizedAd.Fetch();
		
	}
	
	public void ShowHeyzApp() {
		
		if(PlayerPrefs.GetString("NoAds") == "true")
			return;
		
		Heyzap.HZInterstitialAd.show();
	}
	
	public void HZVidoAdsShow() {
		// Shows a Heyzap video only if one was fetched; otherwise it does nothing and fetches
		// nothing.
		if (Heyzap.HZVideoAd.IsAvailable ()) {
			Heyzap.HZVideoAd.Show();
		}
	}
	
	public void IncentivizedHeyAppSpin() {
		
		// An ad is shown and a listener registered only when one is available. The listener treats
		// "incentivized_result_complete" as the 10 Gold reward and any other state it receives as
		// an error.
		if (Heyzap.HZIncentivizedAd.isAvailable ()) {
			Heyzap.HZIncentivizedAd.show();
			
			Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
				if (adState.Equals ("incentivized_result_complete")) {
					// The user has watched the entire video and should be given a reward.
					GameController gameController = FindObjectOfType<GameController>();
					GameObject popup = gameController.popup;
					GameObject go = Instantiate(popup);
					go.GetComponent<PopUp>().setPopUp("Video Reward", "You have been rewarded with 10 Gold.", "CONTINUE", "incGold");
					go.name = "VideoCompleted";
					go.gameObject.transform.SetParent(gameController.gameObject.transform, false);

				} else {
					// The user either didn't finish the video or there was an error displaying the video.
					
					GameController gameController = FindObjectOfType<GameController>();
					GameObject popup = gameController.popup;
					GameObject go = Instantiate(popup);
					go.GetComponent<PopUp>().setPopUp("Video Error", "Check your internet connection or Try again later.", "OK", "ok");
					go.name = "VideoNotAvailable";
					go.gameObject.transform.SetParent(gameController.gameObject.transform, false);

				}
			};
			Heyzap.HZIncentivizedAd.setDisplayListener (listener);
		} else {
			// With no ad ready, the unavailable popup appears at once.
			GameController gameController = FindObjectOfType<GameController>();
			GameObject popup = gameController.popup;
			GameObject go = Instantiate(popup);
			go.GetComponent<PopUp>().setPopUp("Video Unavailable", "Check your internet connection or Try again later.", "OK", "ok");
			go.name = "VideoNotAvailable";
			go.gameObject.transform.SetParent(gameController.gameObject.transform, false);
			
		}
		// Fetches the next incentivized ad whether or not one was shown.
		Heyzap.HZIncentivizedAd.fetch ();
    }

	public void IncentivizedHeyApp() {
		
		if (Heyzap.HZIncentivizedAd.isAvailable ()) {
			Heyzap.HZIncentivizedAd.show();
			
			// Unlike the listener in IncentivizedHeyAppSpin, this one reacts to three named states
			// and ignores any other: fetch failure, completion with the 100 Cash reward, and
			// incompletion.
			Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
				if (adState.Equals ("fetched_failed")) {
						GameController gameController = FindObjectOfType<GameController>();
						GameObject popup = gameController.popup;
						GameObject go = Instantiate(popup);
						go.GetComponent<PopUp>().setPopUp("Connection Failure", "Check your internet connection!", "CONTINUE", "ok");
						go.name = "VideoFailure";
						go.gameObject.transform.SetParent(gameController.gameObject.transform, false);
				} 
				
				if (adState.Equals ("incentivized_result_complete")) {
					GameController gameController = FindObjectOfType<GameController>();
					GameObject popup = gameController.popup;
					GameObject go = Instantiate(popup);
					go.GetComponent<PopUp>().setPopUp("Video Reward", "You have been rewarded with 100 Cash.", "CONTINUE", "addreward");
					go.name = "VideoCompleted";
					go.gameObject.transform.SetParent(gameController.gameObject.transform, false);
				} 
				
				if (adState.Equals ("incentivized_result_incomplete")) {
					GameController gameController = FindObjectOfType<GameController>();
					GameObject popup = gameController.popup;
					GameObject go = Instantiate(popup);
					go.GetComponent<PopUp>().setPopUp("Video Skipped", "You have skipped the video.", "CONTINUE", "ok");
					go.name = "VideoSkipped";
					go.gameObject.transform.SetParent(gameController.gameObject.transform, false);
				}
			};
			
				Heyzap.HZIncentivizedAd.setDisplayListener (listener);
			} else {
				// With no ad ready, the unavailable popup appears at once, as in
				// IncentivizedHeyAppSpin.
				GameController gameController = FindObjectOfType<GameController>();
				GameObject popup = gameController.popup;
				GameObject go = Instantiate(popup);
				go.GetComponent<PopUp>().setPopUp("Video Unavailable", "Check your internet connection or Try again later.", "OK", "ok");
				go.name = "VideoNotAvailable";
				go.gameObject.transform.SetParent(gameController.gameObject.transform, false);
				
			}
		
			// Always runs after either branch, so another incentivized ad is requested for the
			// next call.
			Heyzap.HZIncentivizedAd.fetch ();

	}

}
