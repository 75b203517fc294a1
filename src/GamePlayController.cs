/*
 * Runs one hunting level. Awake and Start read the level setup from PlayerPrefs: time, per-species
 * counts, checkpoint count and series. getCountForAnimal then sets the kill targets and starts a
 * spawn chain that places one animal per pass on the NavMesh around the AutoCar. Update counts the
 * time down, and the kill callbacks getTarget and getTargetKilledShotgun decide when a checkpoint
 * is finished. A finished checkpoint either refills and respawns the animals and resumes the car,
 * or ends the level through OnGameUp. When time runs out, the level ends through OnGameOver
 * instead. Both endings set the static isOver, write GameStatus for the results screen and, after
 * 3 s, load Main through the Loading prefab.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayController : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by every instance. OnGameOver and OnGameUp set it, and GameUp clears
	/// it on collect or continue. While it is true, Update runs the slow-motion and the fade and
	/// skips the countdown.
	/// </summary>
	public static bool isOver = false;
	public int size;
	public AudioClip click;
	private NavMeshPath path;
	public GameObject pauseMenu;
	public GameObject BearObj;
	public GameObject DeerObj;
	public GameObject RabitObj;
	public GameObject BoarObj;
	public NavMeshAgent agent;
	/// <summary>
	/// Holds the full count after setup, then spawningIt keeps it as the number of animals still
	/// waiting to spawn.
	/// </summary>
	public int total_Animal;
	/// <summary>
	/// Per-species counters consumed by spawningIt and refilled from the GP prefs at each
	/// checkpoint; stag is never read from prefs here and keeps whatever value it holds.
	/// </summary>
	public int deer;
	public int bear;
	public int stag;
	public int boar;
	public int rabit;
	/// <summary>
	/// Remaining level time in seconds, loaded from GPTime and reduced each unpaused frame in
	/// Update.
	/// </summary>
	public float time;
	public GoogleAnalyticsV4 googleAnalytics;
	public AudioSource Musics;
	public GameObject PopObj;
	public AutoCar _autoCar;
	public GameObject GameStartMsg;
	private bool isGameStarted;
	public Text GameTimerTxt;
	/// <summary>
	/// total_target is the kill count for the whole level across all checkpoints, while LevelTarget
	/// is the count for a single checkpoint.
	/// </summary>
	public int total_target;
	public int LevelTarget;
	/// <summary>
	/// Separate running kill counts: getTarget adds to the first and getTargetKilledShotgun to the
	/// second.
	/// </summary>
	public int targetKilled;
	public int targetKilledShotgun;
	private bool isLoading;
	public GameObject LoadingObj;
	public GameObject ControllerObj;
	public Text hitText;
	public Text targetText;
	public Text scoreTxt;
	public Image blacky;
	/// <summary>
	/// Set to replay or main by pauseButtonsAction, or to the end status by showLoadingBar; the
	/// paused branch of showLoadingBar reads it.
	/// </summary>
	private string action;
	public Text attackTXT;
	public AudioClip DieClips;
	public AudioClip[] WinClips;
	private bool isTimeUp;
	public Text progressTxt;
	private int myScore;
	public GameObject GamePlayMsg;
	/// <summary>
	/// One entry is picked at random for the red loss banner; GameUpMsgs below does the same for
	/// the green win banner.
	/// </summary>
	private string[] GameOverMsgs = new string[]
	{
		"Oh! No!",
		"Not Bad!",
		"No Way!",
		"Bad Luck!",
		"Just Missed!"
	};
	private string[] GameUpMsgs = new string[]
	{
		"Great!",
		"Good Job!",
		"Amazing!",
		"Perfect Shot!",
		"Fabulous!",
		"Weldone!"
	};
	public GameObject CanvasObj;
	public bool isPause;
	/// <summary>
	/// Radius in world units of the random sphere around the spawn centre, and also the maximum
	/// NavMesh sampling distance.
	/// </summary>
	public float walkRadius = 25f;
	/// <summary>
	/// 1-based index of the checkpoint being played, compared with total_points to choose between
	/// respawning and winning.
	/// </summary>
	public int startingPointCounter = 1;
	/// <summary>
	/// Start overwrites this from GPCheckpoints, so the 2 only applies before then.
	/// </summary>
	public int total_points = 2;
	private void Awake()
	{
		// Music plays only when the Musics pref is exactly True; a missing key reads as empty and
		// stops it.
		if (PlayerPrefs.GetString("Musics").Equals("True"))
		{
			this.Musics.Play();
		}
		else
		{
			this.Musics.Stop();
		}
		// Makes the black overlay transparent almost at once; Update fades it back in when the
		// game ends.
		this.blacky.CrossFadeAlpha(0f, 0.01f, true);
		// First launch only: writing Hint keeps the popup from appearing again, and isPause
		// freezes the countdown in Update until setPauseStatus(false) is called.
		if (!PlayerPrefs.HasKey("Hint"))
		{
			PlayerPrefs.SetString("Hint", "NotDone");
			GameObject hint = UnityEngine.Object.Instantiate<GameObject>(this.PopObj);
			hint.name = "Hint";
			hint.GetComponent<PopUp>().setPopUp("Sensitivity Option", "*You can change the Aiming Sensitivity in Pause Menu", "OK", "sens");
			hint.gameObject.transform.SetParent(this.CanvasObj.gameObject.transform, false);
			this.isPause = true;
		}
		else
		{
			this.isPause = false;
		}
		// Both the agent and the AutoCar must be found here, because getCountForAnimal, called
		// from Start, uses them.
		this.agent = base.GetComponent<NavMeshAgent>();
		this.agent.updateRotation = false;
		this._autoCar = UnityEngine.Object.FindObjectOfType<AutoCar>();
	}
	public void Start()
	{
		this.googleAnalytics = UnityEngine.Object.FindObjectOfType<GoogleAnalyticsV4>();
		if (this.googleAnalytics != null)
		{
			this.googleAnalytics.LogScreen("Game Play Screen");
			this.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory(string.Concat(new string[]
			{
				"Game Play  ",
				PlayerPrefs.GetString("GPSeries"),
				" Level ",
				PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level").ToString()
			})).SetEventAction("Playing"));
		}
		// Must be read before getCountForAnimal, which multiplies the per-checkpoint target by it.
		this.total_points = PlayerPrefs.GetInt("GPCheckpoints");
		this.getCountForAnimal();
		UnityEngine.MonoBehaviour.print("==========================================");
		UnityEngine.MonoBehaviour.print("Season " + PlayerPrefs.GetString("GPSeason"));
		UnityEngine.MonoBehaviour.print("Series " + PlayerPrefs.GetString("GPSeries"));
		UnityEngine.MonoBehaviour.print("Level " + PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level").ToString());
		UnityEngine.MonoBehaviour.print("Level Completed " + PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp").ToString());
		UnityEngine.MonoBehaviour.print("Deer " + PlayerPrefs.GetInt("GPDeers"));
		UnityEngine.MonoBehaviour.print("Bear " + PlayerPrefs.GetInt("GPBears"));
		UnityEngine.MonoBehaviour.print("Rhino " + PlayerPrefs.GetInt("GPRhinos"));
		UnityEngine.MonoBehaviour.print("Rabits " + PlayerPrefs.GetInt("GPRabits"));
		UnityEngine.MonoBehaviour.print("CheckPoints " + PlayerPrefs.GetInt("GPCheckpoints"));
		UnityEngine.MonoBehaviour.print("==========================================");
		if (PlayerPrefs.GetString("GPSeries") == "Sniper")
		{
			GameObject msg = UnityEngine.Object.Instantiate<GameObject>(this.GameStartMsg);
			msg.GetComponent<GamePlayMsgs>().setMsg("Kill Deer(s) at all Checkpoints.", Color.blue);
			msg.transform.SetParent(this.CanvasObj.transform, false);
		}
		else
		{
			GameObject msg = UnityEngine.Object.Instantiate<GameObject>(this.GameStartMsg);
			msg.GetComponent<GamePlayMsgs>().setMsg("Kill Animal(s) at all Checkpoints.", Color.blue);
			msg.transform.SetParent(this.CanvasObj.transform, false);
		}
		// Zeroed per level so that addBonus accumulates only this level's bonus, which GameUp then
		// pays out.
		PlayerPrefs.SetInt("LevelBonus", 0);
		// Calls AllAds' hideBanner every 3 s, starting 5 s after Start.
		base.InvokeRepeating("HideBanner", 5f, 3f);
		// Restores normal speed, because timeScale is global and the end-of-level slow-motion may
		// have left it lowered.
		Time.timeScale = 1f;
	}
	private void HideBanner()
	{
		AllAds.Instance.hideBanner();
	}
	private void Update()
	{
		// While the game is over, timeScale drops by half of each frame's scaled delta and snaps
		// back to 1 at 0.2, so the slowdown repeats in cycles until the scene changes.
		if (GamePlayController.isOver)
		{
			Time.timeScale -= Time.deltaTime / 2f;
			if (Time.timeScale <= 0.2f)
			{
				Time.timeScale = 1f;
			}
		}
		if (!this.isPause)
		{
			if (GamePlayController.isOver)
			{
				// ignoreTimeScale is true, so this 2 s fade is not stretched by the slow-motion.
				this.blacky.CrossFadeAlpha(1f, 2f, true);
			}
			if (this.isGameStarted && !GamePlayController.isOver)
			{
				this.time -= Time.deltaTime;
				// Example: time 125.4 gives minutes 2 and seconds 5, shown as 2:05.
				int minutes = Mathf.FloorToInt(this.time / 60f);
				int seconds = Mathf.FloorToInt(this.time - minutes * 60);
				this.GameTimerTxt.text = string.Format("{0:0}:{1:00}", minutes, seconds);
				// The level is lost once less than one second remains; clearing isGameStarted
				// keeps later frames from starting OnGameOver again.
				if (this.time < 1f)
				{
					this.time = 0f;
					this.isGameStarted = false;
					base.GetComponent<AudioSource>().PlayOneShot(this.DieClips);
					base.StartCoroutine(this.OnGameOver());
				}
			}
		}
	}
	/// <summary>
	/// Loads the timer and species counts, sets the targets for the current series, and starts the
	/// countdown and the spawn chain at the car.
	/// </summary>
	public void getCountForAnimal()
	{
		this.time = PlayerPrefs.GetFloat("GPTime");
		this.isGameStarted = true;
		this.total_Animal = PlayerPrefs.GetInt("GPDeers") + PlayerPrefs.GetInt("GPBears") + PlayerPrefs.GetInt("GPRabits") + PlayerPrefs.GetInt("GPRhinos");
		this.deer = PlayerPrefs.GetInt("GPDeers");
		this.bear = PlayerPrefs.GetInt("GPBears");
		this.boar = PlayerPrefs.GetInt("GPRhinos");
		this.rabit = PlayerPrefs.GetInt("GPRabits");
		// Rifle counts all species except rabbits. For example, 3 deer, 1 bear, 2 rabbits, 0
		// rhinos and 2 checkpoints give LevelTarget 4 and total_target 8. Sniper counts deer only,
		// and any other series leaves both targets unchanged.
		if (PlayerPrefs.GetString("GPSeries").Equals("Rifle"))
		{
			this.targetText.text = ((this.total_Animal - PlayerPrefs.GetInt("GPRabits")) * this.total_points).ToString();
			this.progressTxt.text = "Animal(s) Remaining";
			this.total_target = (this.total_Animal - PlayerPrefs.GetInt("GPRabits")) * this.total_points;
			this.LevelTarget = this.total_Animal - PlayerPrefs.GetInt("GPRabits");
		}
		else
		{
			if (PlayerPrefs.GetString("GPSeries").Equals("Sniper"))
			{
				this.targetText.text = (PlayerPrefs.GetInt("GPDeers") * this.total_points).ToString();
				this.progressTxt.text = "Deer(s) Remaining";
				this.total_target = PlayerPrefs.GetInt("GPDeers") * this.total_points;
				this.LevelTarget = PlayerPrefs.GetInt("GPDeers");
			}
		}
		// Without an AutoCar the controller stays where it is and nothing spawns.
		if (this._autoCar != null)
		{
			Vector3 position = this._autoCar._getCurrentPosition();
			base.transform.position = position;
			this.agent.SetDestination(position);
			base.StartCoroutine(this.spawn());
		}
	}
	/// <summary>
	/// Like spawn, but centred on a given point; only the first animal of a respawn uses that
	/// point, because spawningIt continues the chain with spawn around the car's current position.
	/// </summary>
	private IEnumerator spawn_again(Vector3 positionOfSpawning)
	{
		// Waits until a later frame, so each animal in the chain is placed in its own frame.
		yield return new WaitForSeconds(0f);
		Vector3 randomDirection = UnityEngine.Random.insideUnitSphere * this.walkRadius;
		randomDirection += positionOfSpawning;
		this.path = new NavMeshPath();
		NavMeshHit hit;
		// Searches all NavMesh areas (mask -1) within walkRadius of the random point; on a miss a
		// new coroutine retries with a fresh point, repeating until one lands.
		if (NavMesh.SamplePosition(randomDirection, out hit, this.walkRadius, -1))
		{
			this.spawningIt(hit.position);
		}
		else
		{
			base.StartCoroutine(this.spawn_again(positionOfSpawning));
		}
	}
	private IEnumerator spawn()
	{
		yield return new WaitForSeconds(0f);
		Vector3 randomDirection = UnityEngine.Random.insideUnitSphere * this.walkRadius;
		randomDirection += this._autoCar._getCurrentPosition();
		this.path = new NavMeshPath();
		NavMeshHit hit;
		if (NavMesh.SamplePosition(randomDirection, out hit, this.walkRadius, -1))
		{
			this.spawningIt(hit.position);
		}
		else
		{
			base.StartCoroutine(this.spawn());
		}
	}
	/// <summary>
	/// Spawns at most one animal per call, taking species in the order rabbits, deer, bears, stags
	/// (deer prefab), boars. It decrements that species' counter and gives the animal a random
	/// whole-degree yaw from -360 to 359.
	/// </summary>
	private void spawningIt(Vector3 point)
	{
		if (this.rabit > 0)
		{
			this.rabit--;
			UnityEngine.Object.Instantiate<GameObject>(this.RabitObj, point, Quaternion.Euler(0f, UnityEngine.Random.Range(-360, 360), 0f));
		}
		else
		{
			if (this.deer > 0)
			{
				this.deer--;
				UnityEngine.Object.Instantiate<GameObject>(this.DeerObj, point, Quaternion.Euler(0f, UnityEngine.Random.Range(-360, 360), 0f));
			}
			else
			{
				if (this.bear > 0)
				{
					this.bear--;
					UnityEngine.Object.Instantiate<GameObject>(this.BearObj, point, Quaternion.Euler(0f, UnityEngine.Random.Range(-360, 360), 0f));
				}
				else
				{
					if (this.stag > 0)
					{
						this.stag--;
						UnityEngine.Object.Instantiate<GameObject>(this.DeerObj, point, Quaternion.Euler(0f, UnityEngine.Random.Range(-360, 360), 0f));
					}
					else
					{
						if (this.boar > 0)
						{
							this.boar--;
							UnityEngine.Object.Instantiate<GameObject>(this.BoarObj, point, Quaternion.Euler(0f, UnityEngine.Random.Range(-360, 360), 0f));
						}
					}
				}
			}
		}
		// Counts what is still to spawn; spawn and spawningIt alternate once per animal until this
		// reaches 0.
		this.total_Animal = this.rabit + this.bear + this.deer + this.boar + this.stag;
		if (this.total_Animal > 0)
		{
			base.StartCoroutine(this.spawn());
		}
	}
	/// <summary>
	/// Loss path: records GameOver for the results screen, sets isOver, stops the car, hides the
	/// controls and shows a random red banner, then calls HZVidoAdsShow and loads Main.
	/// </summary>
	public IEnumerator OnGameOver()
	{
		PlayerPrefs.SetString("GameStatus", "GameOver");
		GamePlayController.isOver = true;
		this._autoCar.stopCar();
		this.ControllerObj.SetActive(false);
		GameObject msg = UnityEngine.Object.Instantiate<GameObject>(this.GamePlayMsg);
		msg.name = "_Msg_GameUp";
		msg.GetComponent<GamePlayMsgs>().setMsg(this.GameOverMsgs[UnityEngine.Random.Range(0, this.GameOverMsgs.Length)], Color.red);
		msg.gameObject.transform.SetParent(this.CanvasObj.transform, false);
		// This is a scaled wait, so with the slow-motion running it lasts longer than 3 s in real
		// time.
		yield return new WaitForSeconds(3f);
		AllAds.Instance.HZVidoAdsShow();
		this.showLoadingBar("gameover");
	}
	public void addBonus(int value)
	{
		PlayerPrefs.SetInt("LevelBonus", PlayerPrefs.GetInt("LevelBonus") + value);
	}
	/// <summary>
	/// Shows the name followed by Shot and hides it 2 s later through delayed; an earlier hit's
	/// delayed can hide a newer text sooner.
	/// </summary>
	public void getHitPoint(string name)
	{
		this.hitText.text = name + " Shot";
		this.hitText.CrossFadeAlpha(1f, 0.2f, true);
		base.StartCoroutine(this.delayed());
	}
	private IEnumerator delayed()
	{
		yield return new WaitForSeconds(2f);
		this.hitText.CrossFadeAlpha(0f, 0.2f, true);
	}
	/// <summary>
	/// A checkpoint completes only when targetKilled exactly equals LevelTarget times the
	/// checkpoint index. With LevelTarget 4 and 2 checkpoints, 4 kills respawn the animals at the
	/// car, resume it and raise the index to 2, and 8 kills start OnGameUp.
	/// </summary>
	public void getTarget(int count)
	{
		this.targetKilled += count;
		this.targetText.text = (this.total_target - this.targetKilled).ToString();
		this.progressTxt.text = "Deer(s) Remaining";
		if (this.LevelTarget * this.startingPointCounter == this.targetKilled && !this.isTimeUp)
		{
			if (this.startingPointCounter == this.total_points && this.targetKilled >= this.total_target)
			{
				base.StartCoroutine(this.OnGameUp());
			}
			else
			{
				// The agent is disabled before respawnigAnimalLevel moves the transform, and that
				// method enables it again.
				this.agent.enabled = false;
				UnityEngine.MonoBehaviour.print("Spawn Point : " + this._autoCar._getCurrentPosition());
				this.respawnigAnimalLevel(this._autoCar._getCurrentPosition());
				this._autoCar.resumeCar();
				this.startingPointCounter++;
			}
		}
	}
	/// <summary>
	/// Same checkpoint logic as getTarget, on its own counter and label.
	/// </summary>
	public void getTargetKilledShotgun(int kills)
	{
		this.targetKilledShotgun += kills;
		this.targetText.text = (this.total_target - this.targetKilledShotgun).ToString();
		this.progressTxt.text = "Animal(s) Remaining";
		if (this.LevelTarget * this.startingPointCounter == this.targetKilledShotgun && !this.isTimeUp)
		{
			if (this.startingPointCounter == this.total_points && this.targetKilledShotgun >= this.total_target)
			{
				base.StartCoroutine(this.OnGameUp());
			}
			else
			{
				this.agent.enabled = false;
				this.respawnigAnimalLevel(this._autoCar._getCurrentPosition());
				UnityEngine.MonoBehaviour.print("Spawn Point : " + this._autoCar._getCurrentPosition());
				this._autoCar.resumeCar();
				this.startingPointCounter++;
			}
		}
	}
	/// <summary>
	/// Keeps the running total in PlayerGameScore, which GameUp displays and applies.
	/// </summary>
	public void getScore(int score)
	{
		this.myScore += score;
		this.scoreTxt.text = this.myScore.ToString();
		PlayerPrefs.SetInt("PlayerGameScore", this.myScore);
	}
	/// <summary>
	/// Refills every species counter from prefs so each checkpoint gets the same set, then starts
	/// the spawn chain at the given point.
	/// </summary>
	public void respawnigAnimalLevel(Vector3 position)
	{
		base.transform.position = position;
		this.total_Animal = PlayerPrefs.GetInt("GPDeers") + PlayerPrefs.GetInt("GPBears") + PlayerPrefs.GetInt("GPRabits") + PlayerPrefs.GetInt("GPRhinos");
		this.deer = PlayerPrefs.GetInt("GPDeers");
		this.bear = PlayerPrefs.GetInt("GPBears");
		this.boar = PlayerPrefs.GetInt("GPRhinos");
		this.rabit = PlayerPrefs.GetInt("GPRabits");
		this.agent.enabled = true;
		base.StartCoroutine(this.spawn_again(position));
	}
	/// <summary>
	/// Win path: sets isOver, hides the controls, records GameUp, plays a random win clip and shows
	/// a green banner, then after 3 s calls ShowUnityAds and loads Main.
	/// </summary>
	private IEnumerator OnGameUp()
	{
		GamePlayController.isOver = true;
		this.ControllerObj.SetActive(false);
		PlayerPrefs.SetString("GameStatus", "GameUp");
		base.GetComponent<AudioSource>().PlayOneShot(this.WinClips[UnityEngine.Random.Range(0, this.WinClips.Length)]);
		this.isGameStarted = false;
		// Progress advances only when LevelComp is exactly one above the played Level. For
		// example, Level 3 with LevelComp 4 becomes 5, while replaying Level 2 with LevelComp 4
		// changes nothing.
		if (PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") - PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") == 1)
		{
			PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp", PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") + 1);
		}
		GameObject msg = UnityEngine.Object.Instantiate<GameObject>(this.GamePlayMsg);
		msg.name = "_Msg_GameUp";
		msg.GetComponent<GamePlayMsgs>().setMsg(this.GameUpMsgs[UnityEngine.Random.Range(0, this.GameUpMsgs.Length)], Color.green);
		msg.gameObject.transform.SetParent(this.CanvasObj.transform, false);
		yield return new WaitForSeconds(3f);
		AllAds.Instance.ShowUnityAds();
		this.showLoadingBar("gameup");
	}
	/// <summary>
	/// paused uses the stored action: replay reloads the current scene, and main loads Main and
	/// clears GameStatus. gameover and gameup always load Main. Each of these adds
	/// Time.timeSinceLevelLoad to the Timer pref, and any other string does nothing.
	/// </summary>
	public void showLoadingBar(string gameStatus)
	{
		if (gameStatus.Equals("paused"))
		{
			GameObject loading = UnityEngine.Object.Instantiate<GameObject>(this.LoadingObj);
			loading.name = "Loading...";
			if (this.action.Equals("replay"))
			{
				PlayerPrefs.SetFloat("Timer", PlayerPrefs.GetFloat("Timer") + Time.timeSinceLevelLoad);
				loading.GetComponent<Loading>().levelName(Application.loadedLevelName);
			}
			else
			{
				if (this.action.Equals("main"))
				{
					PlayerPrefs.SetFloat("Timer", PlayerPrefs.GetFloat("Timer") + Time.timeSinceLevelLoad);
					loading.GetComponent<Loading>().levelName("Main");
					PlayerPrefs.SetString("GameStatus", "NONE");
				}
			}
			loading.gameObject.transform.SetParent(this.CanvasObj.transform, false);
		}
		else
		{
			if (gameStatus.Equals("gameover") || gameStatus.Equals("gameup"))
			{
				this.action = gameStatus;
				PlayerPrefs.SetFloat("Timer", PlayerPrefs.GetFloat("Timer") + Time.timeSinceLevelLoad);
				GameObject loading = UnityEngine.Object.Instantiate<GameObject>(this.LoadingObj);
				loading.name = "Loading...";
				loading.GetComponent<Loading>().levelName("Main");
				loading.gameObject.transform.SetParent(this.CanvasObj.transform, false);
			}
		}
	}
	/// <summary>
	/// Only replay and main act; action is stored before showLoadingBar("paused") reads it.
	/// </summary>
	public void pauseButtonsAction(string type)
	{
		if (PlayerPrefs.GetString("Sounds").Equals("True"))
		{
			base.GetComponent<AudioSource>().PlayOneShot(this.click);
		}
		if (type.Equals("replay"))
		{
			this.action = type;
			AllAds.Instance.ShowInterstitialAd();
			this.showLoadingBar("paused");
		}
		else
		{
			if (type.Equals("main"))
			{
				this.action = type;
				AllAds.Instance.ShowInterstitialAd();
				this.showLoadingBar("paused");
			}
		}
	}
	/// <summary>
	/// isPause freezes the countdown and the end fade in Update, but not the slow-motion.
	/// </summary>
	public void setPauseStatus(bool status)
	{
		this.isPause = status;
	}
	public bool getPauseStatus()
	{
		return this.isPause;
	}
	/// <summary>
	/// Only pause is handled: it sets isPause, opens the pause menu under the canvas and calls
	/// ShowUnityAds.
	/// </summary>
	public void Hud(string name)
	{
		if (name.Equals("pause"))
		{
			if (PlayerPrefs.GetString("Sounds").Equals("True"))
			{
				base.GetComponent<AudioSource>().PlayOneShot(this.click);
			}
			this.isPause = true;
			GameObject menu = UnityEngine.Object.Instantiate<GameObject>(this.pauseMenu);
			menu.transform.SetParent(this.CanvasObj.transform, false);
			menu.name = "PauseMenu";
			AllAds.Instance.ShowUnityAds();
		}
	}
}
