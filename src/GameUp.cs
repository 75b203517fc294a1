/*
 * Drives the results screen, choosing what to show from the GameStatus pref written by
 * GamePlayController. On a win it shows the rewards, applies XP and score to GameController, and
 * animates the XP bar in Update until the collect button appears. On a loss it shows the bonus and
 * score with the button right away. collectReward or Continue pays out and clears isOver, then
 * reset removes the level's keys, may show a review popup and destroys this screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameUp : MonoBehaviour
{
	public GameController GameC;
	public Text LevelRewardCash;
	public Text LevelRewardGold;
	public Text BonusRewardCash;
	public Text XPReward;
	public Text XPNeededTxt;
	public Text LvLTxt;
	public Text ScoreTxt;
	public int cashreward;
	public int goldreward;
	public int bonus;
	public int xp;
	public int score;
	private string series;
	public Image xpBar;
	public GameObject CollectButtton;
	public ParticleSystem LvLParticles;
	/// <summary>
	/// xpBoost is the value shown on the bar as it counts up, and targetXp, the XpReward, is where
	/// it stops.
	/// </summary>
	public int xpBoost;
	public int targetXp;
	private bool isBoost;
	private GoogleAnalyticsV4 googleAnalytics;
	public GameObject DeerModelCam;
	public Camera ModelCamera;
	private float timer;
	private void OnEnable()
	{
		if (this.LvLParticles != null)
		{
			this.LvLParticles.Stop(true);
		}
	}
	private void Start()
	{
		if (!PlayerPrefs.HasKey("Review"))
		{
			PlayerPrefs.SetString("Review", "NotDone");
		}
		if (!PlayerPrefs.HasKey("ReviewCount"))
		{
			PlayerPrefs.SetInt("ReviewCount", 0);
		}
		this.GameC = UnityEngine.Object.FindObjectOfType<GameController>();
		this.DeerModelCam = GameObject.FindWithTag("CameraAnimal");
		this.ModelCamera = this.DeerModelCam.GetComponent<Camera>();
		this.ModelCamera.enabled = false;
		this.googleAnalytics = UnityEngine.Object.FindObjectOfType<GoogleAnalyticsV4>();
		// With any GameStatus other than GameUp or GameOver, neither branch fills the texts.
		if (PlayerPrefs.GetString("GameStatus").Equals("GameUp"))
		{
			this.LevelRewardCash.text = PlayerPrefs.GetInt("CashReward").ToString();
			this.LevelRewardGold.text = PlayerPrefs.GetInt("GoldReward").ToString();
			this.BonusRewardCash.text = PlayerPrefs.GetInt("LevelBonus").ToString();
			this.ScoreTxt.text = PlayerPrefs.GetInt("PlayerGameScore").ToString();
			this.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory(string.Concat(new string[]
			{
				"Game Completed  ",
				PlayerPrefs.GetString("GPSeries"),
				" Level ",
				PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level").ToString()
			})).SetEventAction("Completed"));
			// On a win, XP and score reach GameController here, before the bar animation starts.
			this.GameC.UpdateXP(PlayerPrefs.GetInt("XpReward"));
			this.GameC.UpdateScore(PlayerPrefs.GetInt("PlayerGameScore"));
			this.isBoost = true;
			this.targetXp = PlayerPrefs.GetInt("XpReward");
			this.XPNeededTxt.text = PlayerPrefs.GetInt("XpReward").ToString() + "/" + this.GameC.nextTargetXp.ToString();
			this.CollectButtton.SetActive(false);
		}
		else
		{
			if (PlayerPrefs.GetString("GameStatus").Equals("GameOver"))
			{
				this.BonusRewardCash.text = PlayerPrefs.GetInt("LevelBonus").ToString();
				this.ScoreTxt.text = PlayerPrefs.GetInt("PlayerGameScore").ToString();
				this.CollectButtton.SetActive(true);
				this.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory(string.Concat(new string[]
				{
					"Game Over  ",
					PlayerPrefs.GetString("GPSeries"),
					" Level ",
					PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level").ToString()
				})).SetEventAction("Failed"));
			}
		}
		Animal.Alert = false;
		// Counts how often this screen starts; reset shows the review popup once the count passes
		// 2 and sets it back to 0.
		PlayerPrefs.SetInt("ReviewCount", PlayerPrefs.GetInt("ReviewCount") + 1);
	}
	private void Update()
	{
		if (this.isBoost)
		{
			// Each 0.5 s of scaled time adds one XP. With nextTargetXp 200 and xpBoost 50 the fill
			// is 0.25, and a 40 XP reward takes 20 s.
			this.timer += Time.deltaTime;
			if (this.timer >= 0.5f)
			{
				this.timer = 0f;
				this.xpBoost++;
				this.xpBar.fillAmount = this.xpBoost * 1f / this.GameC.nextTargetXp;
				this.XPReward.text = "LvL " + this.GameC.currentLvl.ToString();
				this.XPNeededTxt.text = this.xpBoost.ToString() + "/" + this.GameC.nextTargetXp.ToString();
				// Reaching the next level target ends the bar animation, plays the level-up
				// effect and shows the collect button.
				if (this.xpBoost >= this.GameC.nextTargetXp)
				{
					this.xpBar.fillAmount = 1f;
					this.isBoost = false;
					this.CollectButtton.SetActive(true);
					this.LvLParticles.Play(true);
					this.XPReward.text = "LvL " + this.GameC.currentLvl.ToString();
				}
				// Stops at the reward if that comes first; the level-up check above is made first.
				if (this.xpBoost >= this.targetXp)
				{
					this.xpBoost = this.targetXp;
					this.isBoost = false;
					this.CollectButtton.SetActive(true);
				}
			}
		}
	}
	/// <summary>
	/// Pays the level cash plus bonus and the gold.
	/// </summary>
	public void collectReward()
	{
		this.GameC.UpdateCash(PlayerPrefs.GetInt("CashReward") + PlayerPrefs.GetInt("LevelBonus"));
		this.GameC.UpdateGold(PlayerPrefs.GetInt("GoldReward"));
		UnityEngine.Object.FindObjectOfType<AllAds>().ShowInterstitialAd();
		GamePlayController.isOver = false;
		this.reset();
	}
	/// <summary>
	/// Pays only the bonus, and applies the score itself, since Start applies it only on a win.
	/// </summary>
	public void Continue()
	{
		this.GameC.UpdateCash(PlayerPrefs.GetInt("LevelBonus"));
		this.GameC.UpdateScore(PlayerPrefs.GetInt("PlayerGameScore"));
		UnityEngine.Object.FindObjectOfType<AllAds>().ShowInterstitialAd();
		GamePlayController.isOver = false;
		this.reset();
	}
	/// <summary>
	/// Runs updateAchAndTasks while the reward keys still exist, then deletes them.
	/// </summary>
	private void reset()
	{
		this.updateAchAndTasks();
		PlayerPrefs.DeleteKey("CashReward");
		PlayerPrefs.DeleteKey("GoldReward");
		PlayerPrefs.DeleteKey("LevelBonus");
		PlayerPrefs.DeleteKey("GameStatus");
		PlayerPrefs.DeleteKey("XpReward");
		PlayerPrefs.DeleteKey("PlayerGameScore");
		// Example: on the third showing with Review still NotDone, ReviewCount is 3 and the popup
		// appears.
		if (PlayerPrefs.GetString("Review") == "NotDone" && PlayerPrefs.GetInt("ReviewCount") > 2)
		{
			GameObject popup = UnityEngine.Object.Instantiate<GameObject>(this.GameC.popup);
			popup.GetComponent<PopUp>().setPopUp("Do you like the game?", "Please take a minute of your time to Review our game on the Google Playstore!", "REVIEW", "review");
			popup.gameObject.transform.SetParent(this.GameC.gameObject.transform, false);
			PlayerPrefs.SetInt("ReviewCount", 0);
		}
		// Turns the model camera disabled in Start back on, but only when the current menu is
		// LevelSelection.
		if (UnityEngine.Object.FindObjectOfType<GameController>().CurrentMenuName == "LevelSelection" && this.ModelCamera != null)
		{
			this.ModelCamera.enabled = true;
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
	private void updateAchAndTasks()
	{
		// RequireReceiver makes Unity log an error if nothing under GameController handles
		// UpdateRecords.
		this.GameC.gameObject.BroadcastMessage("UpdateRecords", SendMessageOptions.RequireReceiver);
	}
}
