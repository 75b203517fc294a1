/*
 * These tests pin down the numeric rules the job tests rest on: which animals count as targets in
 * each series, and when a checkpoint clears or a level unlocks. They also cover which ad calls
 * honour NoAds, what unwatched videos and the results buttons pay, how often the review prompt
 * appears, and which way a charging bear steers round an obstacle. Each test starts through the
 * same Game helper and checks prefs, objects or log counts.
 */
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests
{
	[Fact]
	public void TargetsCountTheSeriesAnimalsAtEveryCheckpoint ()
	{
		GamePlayController rifle = Game.Play ("Rifle", 3, 1, 2, 2);
		// Rifle counts deer and bears but not rabbits: 3 + 1 = 4 per checkpoint, × 2 checkpoints =
		// 8.
		Assert.Equal (8, rifle.total_target);
		Assert.Equal (4, rifle.LevelTarget);
		Assert.Equal ("Animal(s) Remaining", rifle.progressTxt.text);
		GamePlayController sniper = Game.Play ("Sniper", 3, 1, 2, 2);
		// Sniper counts deer only: 3 per checkpoint, × 2 = 6. The animal found here belongs to the
		// Sniper round, with a radius of 30.
		Assert.Equal (6, sniper.total_target);
		Assert.Equal (3, sniper.LevelTarget);
		Assert.Equal ("Deer(s) Remaining", sniper.progressTxt.text);
		Assert.Equal (30f, Object.FindObjectOfType<Animal> ().walkRadius);
	}

	[Fact]
	public void CheckpointClearsOnlyOnTheExactKillCount ()
	{
		GamePlayController round = Game.Play ("Sniper", 2, 0, 0, 2);
		// Three kills against two deer overshoot the target. The checkpoint stays at 1 and the
		// jeep stays at z = 40.
		Game.Run ("wait 9", "click GamePlayController getTarget 3", "wait 1");
		Assert.Equal (1, round.startingPointCounter);
		Assert.Equal (40, Object.FindObjectOfType<AutoCar> ().transform.position.z, 3);
		Assert.Equal ("1", round.targetText.text);
	}

	[Theory]
	[InlineData (2, 3)]
	[InlineData (1, 1)]
	public void WinUnlocksTheNextLevelOnlyWhenCompletedIsOneAbove (int completed, int after)
	{
		Game.Play ("Sniper", 1, 0, 0, 1);
		// With Level 1, a completed count of 2 (= 1 + 1) rises to 3 on the win. A completed count
		// of 1 is left as it is.
		Game.Run ("pref SummerSniper_Level 1", "pref SummerSniper_LevelComp " + completed, "click GamePlayController getTarget 1");
		Assert.Equal ("GameUp", PlayerPrefs.GetString ("GameStatus"));
		Assert.Equal (after, PlayerPrefs.GetInt ("SummerSniper_LevelComp"));
	}

	[Fact]
	public void BoughtOffAdsStayHiddenWhereTheCodeChecks ()
	{
		Game.Start ();
		AllAds ads = AllAds.Instance;
		ads.hideBanner ();
		PlayerPrefs.SetString ("NoAds", "true");
		ads.showBanner ();
		// After NoAds is set, the banner, interstitial, Unity Ads and random-ad calls are all
		// expected to show nothing.
		ads.ShowInterstitialAd ();
		ads.ShowUnityAds ();
		ads.RandomAdsShow ();
		Assert.False (ads.isBannerOnScreen ());
		Assert.Equal (0, Game.Count ("AdMob interstitial shown") + Game.Count ("Unity Ads video") + Game.Count ("Heyzap interstitial"));
		// The Heyzap video and showBannerNew still show with NoAds set: the flag is not checked on
		// these paths.
		ads.HZVidoAdsShow ();
		ads.showBannerNew ();
		Assert.True (ads.isBannerOnScreen ());
		Assert.Equal (1, Game.Count ("Heyzap video"));
	}

	[Fact]
	public void UnwatchedVideosPayNothingAndSayWhy ()
	{
		Game.Start ();
		Game.Run ("ad skipped", "click AllAds showUnityAdRewarded", "click AllAds IncentivizedHeyAppSpin", "ad failed", "click AllAds IncentivizedHeyApp", "ad none", "click AllAds IncentivizedHeyApp");
		string[] names = Engine.Active ().ConvertAll (go => go.name).ToArray ();
		// One popup is expected per request, in order, and clicking every popup's button
		// afterwards must leave cash and gold at 0.
		Assert.Equal (new[] { "VideoSkipped", "VideoNotAvailable", "VideoFailure", "VideoNotAvailable" }, System.Array.FindAll (names, n => n.StartsWith ("Video")));
		foreach (GameObject go in Engine.Active ())
			if (go.GetComponent<PopUp> () != null)
				go.GetComponent<PopUp> ().buttonAction ();
		Assert.Equal (0, PlayerPrefs.GetInt ("Cash") + PlayerPrefs.GetInt ("Gold"));
	}

	[Theory]
	[InlineData ("GameUp", "collectReward", 80, 5)]
	[InlineData ("GameOver", "Continue", 30, 0)]
	public void CollectPaysTheWinAndContinueOnlyTheBonus (string status, string button, int cash, int gold)
	{
		Game.Start ();
		Game.Run ("pref GameStatus " + status, "pref CashReward 50", "pref GoldReward 5", "pref LevelBonus 30", "pref PlayerGameScore 70");
		SceneManager.LoadScene ("Main");
		Game.Run ("wait 1", "click GameUp " + button);
		// A win's Collect pays 50 + 30 = 80 cash and 5 gold. A loss's Continue pays only the 30
		// bonus. Both store the 70 score and clear isOver.
		Assert.Equal (cash, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal (gold, PlayerPrefs.GetInt ("Gold"));
		Assert.Equal (70, PlayerPrefs.GetInt ("Score"));
		Assert.False (GamePlayController.isOver);
	}

	[Fact]
	public void ReviewIsAskedOnEveryThirdResultsScreenUntilDone ()
	{
		Game.Start ();
		for (int screen = 1; screen <= 6; screen++) {
			Game.Run ("pref GameStatus GameOver");
			SceneManager.LoadScene ("Main");
			Game.Run ("wait 0.1", "click GameUp Continue");
			PopUp prompt = Object.FindObjectOfType<PopUp> ();
			// The prompt appears only on the third of six screens. Its button opens the store page
			// built from the bundle identifier and records Review as Done, so the sixth screen
			// asks nothing.
			Assert.Equal (screen == 3, prompt != null);
			if (prompt != null)
				Game.Run ("click PopUp buttonAction");
		}
		Assert.Equal ("Done", PlayerPrefs.GetString ("Review"));
		Assert.Equal (1, Game.Count ("OpenURL market://details?id=com.example.hunting"));
	}

	[Fact]
	public void ChargingBearSteersAwayFromTheObstacleSide ()
	{
		Game.Play ("Rifle", 0, 1, 0, 1);
		Animal bear = Object.FindObjectOfType<Animal> ();
		Game.Run ("alert");
		// The test waits until the bear's agent is switched off, capped at 1000 frames of 0.02
		// seconds. Only then is steering read.
		for (int frame = 0; bear.agent.enabled && frame < 1000; frame++)
			Game.Run ("wait 0.02");
		GameObject rock = new GameObject ("Rock");
		SphereCollider shape = rock.AddComponent<SphereCollider> ();
		// Angle, radius, height and steer: a rock right, then left, at the wide rays' height, then a
		// stone ahead below the rays.
		foreach (float[] c in new[] { new[] { 25f, 1, 0.3f, -0.375f }, new[] { -25f, 1, 0.3f, 0.375f }, new[] { 7f, 0.2f, 0, 0 } }) {
			shape.radius = c [1];
			// The rock sits 6 units out along the bear's forward direction, turned by the angle
			// about its up axis and raised by the height.
			rock.transform.position = bear.transform.position + new Vector3 (0, c [2], 0) + Quaternion.AngleAxis (c [0], bear.transform.up) * bear.transform.forward * 6;
			Game.Run ("wait 0.02");
			// The expected steer, within ±0.01, is −0.375 for the rock on the right and +0.375 on
			// the left: away from the obstacle. The low stone leaves steering at 0.
			Assert.InRange (bear.newInputSteer, c [3] - 0.01f, c [3] + 0.01f);
		}
	}
}
