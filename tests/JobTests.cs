/*
 * Each test boots the game through the Game helper and feeds it the text commands a player's
 * session would produce: pref, play, click, wait and alert. It then checks scene objects, saved
 * PlayerPrefs and how often a line appears in Engine's log. PlayerPrefs, Unity's Random generator
 * and Engine's log are static, so test parallelization is switched off for the assembly. Counts
 * from Game.Count cover every line logged so far, so a duplicate start or show raises them above
 * the expected number.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One test a job, played through the example's scenes.</summary>
public class JobTests
{
	[Fact]
	public void AdManagerStartsEveryNetworkOnceAndOutlivesTheMenu ()
	{
		Game.Start ();
		AllAds ads = AllAds.Instance;
		Assert.True (ads.isBannerOnScreen ());
		Assert.Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);
		// A round followed by a quit through the pause menu swaps the scene twice, so a second ad
		// manager would show up here as a different instance or a doubled start line.
		Game.Run ("play", "wait 1", "click GamePlayController pauseButtonsAction main", "wait 1");
		Assert.Equal ("Main", Application.loadedLevelName);
		Assert.Same (ads, Object.FindObjectOfType<AllAds> ());
		// Each network's start line is expected once in the whole log: one manager that outlives
		// both scene loads.
		foreach (string started in new[] { "Unity Ads initialized", "Heyzap started", "GA session: UA-XXXXXXXX-X Hunting 1.0", "AdMob initialized" })
			Assert.Equal (1, Game.Count (started));
		Assert.Equal (1, Game.Count ("GA screen: Home Screen"));
		Assert.Equal (1, Game.Count ("GA screen: Game Play Screen"));
		// A menu with no analytics tracker still starts the ad networks.
		Engine.Scene ("Main", () => new GameObject ("AllAds").AddComponent<AllAds> ());
		Engine.Boot ("Main");
		Engine.Step (Program.Frame);
		Assert.Equal (1, Game.Count ("AdMob initialized"));
	}

	[Fact]
	public void RoundHidesTheBannerAndThePauseMenuShowsInterstitials ()
	{
		Game.Play ("Rifle", 1, 0, 0, 1);
		Assert.True (AllAds.Instance.isBannerOnScreen ());
		Game.Run ("wait 5.5");
		Assert.False (AllAds.Instance.isBannerOnScreen ());
		// The banner has gone by 5.5 seconds into the round. Replay and quitting to Main are
		// expected to show one interstitial each, hence the count of 2.
		Game.Run ("click GamePlayController pauseButtonsAction replay", "wait 1", "click GamePlayController pauseButtonsAction main");
		Assert.Equal (2, Game.Count ("AdMob interstitial shown"));
	}

	[Fact]
	public void WatchedRewardedVideosPayThroughThePopup ()
	{
		Game.Start ();
		// A reward is paid only through the VideoCompleted popup's button. Cash goes 0 to 100 for
		// Unity Ads and to 200 for the Heyzap video, and the spin pays 10 gold.
		Game.Run ("click AllAds showUnityAdRewarded", "click VideoCompleted buttonAction");
		Assert.Equal (100, PlayerPrefs.GetInt ("Cash"));
		Game.Run ("click AllAds IncentivizedHeyApp", "click VideoCompleted buttonAction");
		Assert.Equal (200, PlayerPrefs.GetInt ("Cash"));
		Game.Run ("click AllAds IncentivizedHeyAppSpin", "click VideoCompleted buttonAction");
		Assert.Equal (10, PlayerPrefs.GetInt ("Gold"));
		Assert.Null (Object.FindObjectOfType<PopUp> ());
	}

	[Fact]
	public void RoundRunsOutOfTimeAndTheMenuShowsTheLoss ()
	{
		GamePlayController round = Game.Play ("Rifle", 1, 0, 0, 1, 5);
		// The round has 5 seconds. After the 0.1 wait in Game.Play and 1.5 more, the timer reads
		// 0:03. By 2.5 seconds later the round is lost. The 30 bonus and 40 score then reach the
		// results screen in Main.
		Game.Run ("click GamePlayController addBonus 30", "click GamePlayController getScore 40", "wait 1.5");
		Assert.Equal ("0:03", round.GameTimerTxt.text);
		Game.Run ("wait 2.5");
		Assert.Equal ("GameOver", PlayerPrefs.GetString ("GameStatus"));
		Assert.True (GamePlayController.isOver);
		Game.Run ("wait 6");
		Assert.Equal ("Main", Application.loadedLevelName);
		GameUp results = Object.FindObjectOfType<GameUp> ();
		Assert.Equal ("30", results.BonusRewardCash.text);
		Assert.Equal ("40", results.ScoreTxt.text);
		Assert.True (results.CollectButtton.activeInHierarchy);
		Assert.Equal (1, Game.Count ("GA event: Game Over  Rifle Level 0 / Failed"));
	}

	[Fact]
	public void KillsClearEachCheckpointUntilTheRoundIsWon ()
	{
		GamePlayController round = Game.Play ("Rifle", 2, 1, 0, 2);
		// Rifle counts deer and bears: 2 + 1 = 3 per checkpoint. Three kills clear the first
		// checkpoint, the counter moves to 2, and the next target shows 3.
		Game.Run ("wait 9", "click GamePlayController getTargetKilledShotgun 3", "wait 0.1");
		Assert.Equal (2, round.startingPointCounter);
		Assert.Equal ("3", round.targetText.text);
		Animal[] animals = Engine.Active ().Select (go => go.GetComponent<Animal> ()).Where (a => a != null).ToArray ();
		Assert.Equal (6, animals.Length);
		// Six animals are three per checkpoint. The last three stand within 25 units of z = 80,
		// the second checkpoint; the jeep's first stop is at z = 40.
		Assert.All (animals.Skip (3), a => Assert.InRange (a.transform.position.z, 80 - 25, 80 + 25));
		Game.Run ("wait 9", "click GamePlayController getTargetKilledShotgun 3");
		Assert.Equal ("GameUp", PlayerPrefs.GetString ("GameStatus"));
		Game.Run ("wait 8");
		Assert.Equal ("50", Object.FindObjectOfType<GameUp> ().LevelRewardCash.text);
	}

	[Fact]
	public void PauseStopsTheClockAndThePauseMenuReplaysOrQuits ()
	{
		GamePlayController round = Game.Play ("Rifle", 1, 0, 0, 1);
		Game.Run ("wait 1", "click GamePlayController Hud pause");
		float left = round.time;
		Game.Run ("wait 2");
		// While paused the round's clock must not move, so the time read before the 2-second wait
		// is expected unchanged.
		Assert.Equal (left, round.time);
		Assert.Contains (Engine.Active (), go => go.name == "PauseMenu");
		Game.Run ("click GamePlayController pauseButtonsAction replay");
		GamePlayController replay = Object.FindObjectOfType<GamePlayController> ();
		Assert.NotSame (round, replay);
		Assert.False (replay.isPause);
		// Replay builds a new controller that starts unpaused. Returning to Main resets GameStatus
		// to NONE, and no results screen is built.
		Assert.InRange (PlayerPrefs.GetFloat ("Timer"), 2.9f, 3.3f);
		Game.Run ("wait 1", "click GamePlayController pauseButtonsAction main");
		Assert.Equal ("Main", Application.loadedLevelName);
		Assert.Equal ("NONE", PlayerPrefs.GetString ("GameStatus"));
		Assert.Null (Object.FindObjectOfType<GameUp> ());
	}

	[Fact]
	public void AnimalsWanderThenFleeAndAChargingBearEndsTheRound ()
	{
		Game.Play ("Rifle", 1, 1, 0, 1);
		Animal deer = Object.FindObjectOfType<Animal> ();
		Vector3 start = deer.transform.position;
		// Rifle gives a deer a walk radius of 15, where Sniper gives 30.
		Assert.Equal (15f, deer.walkRadius);
		Game.Run ("wait 4.5");
		// The deer is expected to stand still for the first 4.5 seconds and to have moved by 6.
		Assert.Equal (start, deer.transform.position);
		Game.Run ("wait 1.5");
		Assert.NotEqual (start, deer.transform.position);
		Game.Run ("alert", "wait 0.1");
		// After the alert its agent is expected to run at 6 to 8. Within 20 more seconds the
		// charging bear ends the round as GameOver.
		Assert.InRange (deer.agent.speed, 6, 8);
		Game.Run ("wait 20");
		Assert.Equal ("GameOver", PlayerPrefs.GetString ("GameStatus"));
	}

	[Fact]
	public void JeepStopsAtACheckpointAndMovesOnWhenItIsCleared ()
	{
		Game.Play ("Rifle", 1, 0, 0, 2);
		AutoCar car = Object.FindObjectOfType<AutoCar> ();
		VehicleTyre tyre = Object.FindObjectOfType<VehicleTyre> ();
		Game.Run ("wait 9");
		// Both the jeep and the player are expected at z = 40, to three decimals, with the tyre
		// stopped and the idle clip loaded.
		Assert.Equal (40, car.transform.position.z, 3);
		Assert.Equal (40, GameObject.FindWithTag ("Player").transform.position.z, 3);
		Assert.False (tyre.isTurning);
		Assert.Same (car.JeepIdle, car.audioPlayer.clip);
		Game.Run ("click GamePlayController getTargetKilledShotgun 1", "wait 1");
		Assert.True (tyre.isTurning);
		Assert.Same (car.JeepMove, car.audioPlayer.clip);
		// The 44 to 46 window after one second fits about 5 units of travel, allowing for frame
		// steps.
		Assert.InRange (car.transform.position.z, 44, 46);
	}

	[Fact]
	public void RoundMessageLeavesAndRemovesItself ()
	{
		Game.Play ("Sniper", 1, 0, 0, 1);
		GamePlayMsgs msg = Object.FindObjectOfType<GamePlayMsgs> ();
		Assert.Equal ("Kill Deer(s) at all Checkpoints.", msg.TitleOfMsg.text);
		Assert.Equal (Color.blue, msg.strip.color);
		Game.Run ("wait 2");
		Assert.Equal ("Finish", msg.GetComponent<Animator> ().trigger);
		Game.Run ("wait 2");
		// The message object has been destroyed. A destroyed Object compares equal to null, which
		// is why == is used here rather than Assert.Null.
		Assert.True (msg == null);
	}

	[Fact]
	public void ResultsScreenRaisesTheLevelAndCollectPaysIntoTheMenu ()
	{
		Game.Start ();
		Game.Run ("pref XP 90", "pref GameStatus GameUp", "pref CashReward 50", "pref GoldReward 5", "pref LevelBonus 30", "pref XpReward 20", "pref PlayerGameScore 70");
		SceneManager.LoadScene ("Main");
		Game.Run ("wait 0.1");
		GameUp results = Object.FindObjectOfType<GameUp> ();
		// XP 90 + 20 earned = 110, so level 1 becomes level 2 and 10 XP remain stored: 110 − 100 =
		// 10.
		Assert.Equal (2, results.GameC.currentLvl);
		Assert.Equal (10, PlayerPrefs.GetInt ("XP"));
		Game.Run ("wait 5");
		Assert.False (results.CollectButtton.activeInHierarchy);
		Game.Run ("wait 5.5");
		// The collect button is still hidden at 5 seconds and shown by 10.5. The next target reads
		// 200.
		Assert.True (results.CollectButtton.activeInHierarchy);
		Assert.Equal ("20/200", results.XPNeededTxt.text);
		Game.Run ("click GameUp collectReward");
		// Collect pays 50 cash + 30 bonus = 80, plus 5 gold and the 70 score. It removes the
		// CashReward key and the results screen.
		Assert.Equal (80, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal (5, PlayerPrefs.GetInt ("Gold"));
		Assert.Equal (70, PlayerPrefs.GetInt ("Score"));
		Assert.False (PlayerPrefs.HasKey ("CashReward"));
		Assert.Null (Object.FindObjectOfType<GameUp> ());
		// XP earned past the next level's target still ends with the collect button.
		Game.Run ("pref GameStatus GameUp", "pref XpReward 301");
		SceneManager.LoadScene ("Main");
		// With XpReward 301, the total is 10 + 301 = 311, past 200. The 151-second wait leaves
		// room for every level-up before the button appears.
		Game.Run ("wait 151");
		Assert.True (Object.FindObjectOfType<GameUp> ().CollectButtton.activeInHierarchy);
	}
}
