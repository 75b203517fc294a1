// The start: does Unity's part. It builds the game's two scenes in code, with blank placeholders
// for art and sound, steps frames, and turns typed commands into the clicks and calls that a player,
// the level selection and the missing weapon code would make.
using System;
using System.Globalization;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game from console input on the Host engine. It registers the two scene builders, boots
/// into Main, then echoes each typed line and hands it to Command. Command sets PlayerPrefs, loads
/// GamePlay, steps frames, calls public methods on live components by reflection, or prints the
/// visible texts. The builders make objects and fill each component's public fields through Part,
/// which finds the field by the child's name, so child names must match field names. An exception
/// from one command is printed and the loop reads on.
/// </summary>
public static class Program
{
	/// <summary>Real seconds a frame.</summary>
	public const float Frame = 0.02f;

	public static void Main ()
	{
		Start ();
		string line;
		// Reading stops only at end of input, when ReadLine returns null.
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			try {
				Command (line);
			} catch (Exception e) {
				Console.WriteLine ("Error: " + e);
			}
		}
	}

	/// <summary>A new install, opening in the main menu.</summary>
	public static void Start ()
	{
		// Both builders must be registered before Boot, because Boot's Load looks up the scene by
		// name in the registered table.
		Engine.Scene ("Main", BuildMain);
		Engine.Scene ("GamePlay", BuildGamePlay);
		Engine.Boot ("Main");
		// One frame runs Start on every awoken, enabled behaviour, so the menu is fully set up
		// before the first command.
		Engine.Step (Frame);
	}

	public static void Command (string line)
	{
		// A null separator splits on any whitespace, and RemoveEmptyEntries makes a blank line
		// give no words, so command becomes "" and nothing is printed.
		string[] w = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string command = w.Length == 0 ? "" : w [0];
		int i;
		float f;
		// The key NoAds is refused here and falls through to the unknown-command message.
		if (command == "pref" && w.Length == 3 && w [1] != "NoAds") {
			// An int is tried first, then a float only if the value has a dot, else a string. For
			// example "3" is stored as an int, "2.5" as a float, and "1e3" as a string.
			if (int.TryParse (w [2], out i))
				PlayerPrefs.SetInt (w [1], i);
			else if (w [2].Contains (".") && float.TryParse (w [2], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
				PlayerPrefs.SetFloat (w [1], f);
			else
				PlayerPrefs.SetString (w [1], w [2]);
		} else if (command == "play" && w.Length == 1) {
			SceneManager.LoadScene ("GamePlay");
			// Scene loads run at the end of a frame, so this step makes GamePlay exist before the
			// next command.
			Engine.Step (Frame);
		} else if (command == "wait" && w.Length == 2 && float.TryParse (w [1], NumberStyles.Float, CultureInfo.InvariantCulture, out f)) {
			// The half-frame margin rounds to the nearest whole frame, so float error in t adds no
			// extra frame. "wait 1" runs about 50 frames, and zero or a negative value runs none.
			for (float t = 0; t < f - Frame / 2; t += Frame)
				Engine.Step (Frame);
		} else if (command == "click" && (w.Length == 3 || w.Length == 4)) {
			// The click ends its frame, as a UI event does in Unity.
			if (Click (w [1], w [2], w.Length == 4 ? new object[] { w [3] } : new object[0]))
				Engine.Step (Frame);
			else
				Console.WriteLine ("No " + w [1] + " with a button " + w [2] + " is on the screen");
		} else if (command == "alert" && w.Length == 1) {
			Animal.Alert = true;
		} else if (command == "ad" && w.Length == 2 && Array.IndexOf (new[] { "finished", "skipped", "failed", "none" }, w [1]) >= 0) {
			// The choice stays until it is set again, so every later ad gets the same outcome.
			AdViewer.next = w [1];
		} else if (command == "show" && w.Length == 1) {
			// Only live, active objects are listed. A text faded to alpha 0 or left empty is
			// skipped.
			foreach (GameObject go in Engine.Active ())
				foreach (Text t in go.GetComponents<Text> ())
					if (t.text != "" && t.alpha > 0)
						Console.WriteLine ("  " + go.name + ": " + t.text);
		} else if (command != "") {
			// Known commands with the wrong word count also end here.
			Console.WriteLine ("Unknown command: " + line + " (pref KEY VALUE, play, wait SECONDS, click TARGET METHOD [ARG], alert, ad finished|skipped|failed|none, show)");
		}
	}

	/// <summary>Calls a public method of a component of the object named target, or of the
	/// component of that type.</summary>
	public static bool Click (string target, string method, object[] args)
	{
		// The first match in creation order wins. GetMethod sees only public methods, while
		// Engine.Call finds the method by name and argument count and converts the string argument
		// to the parameter's type.
		foreach (GameObject go in Engine.Active ())
			foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour> ())
				if ((go.name == target || c.GetType ().Name == target) && c.GetType ().GetMethod (method) != null)
					return Engine.Call (c, method, args);
		return false;
	}

	static GameObject Child (string name, GameObject parent)
	{
		GameObject go = new GameObject (name);
		// False keeps the local position, so a child starts at its parent's origin.
		go.transform.SetParent (parent.transform, false);
		return go;
	}

	/// <summary>A child holding the component, set into the owner's field of that name.</summary>
	static T Part<T> (Component owner, string field, GameObject parent) where T : Component, new()
	{
		T part = Child (field, parent).AddComponent<T> ();
		// The owner's type must have a public instance field with this name. Otherwise GetField
		// gives null and the call throws, which Main reports.
		owner.GetType ().GetField (field).SetValue (owner, part);
		return part;
	}

	static void Texts (Component owner, GameObject parent, params string[] fields)
	{
		foreach (string field in fields)
			Part<Text> (owner, field, parent);
	}

	static AudioClip Clip (string name)
	{
		AudioClip clip = new AudioClip ();
		clip.name = name;
		return clip;
	}

	static GameObject PopUpPrefab ()
	{
		// The prefab stays out of the scene until it is instantiated, so its PopUp is awoken only
		// in copies.
		GameObject prefab = Engine.Prefab ("PopUp");
		Texts (prefab.AddComponent<PopUp> (), prefab, "Title", "Message", "ButtonText");
		return prefab;
	}

	static void BuildMain ()
	{
		GameController menu = new GameObject ("GameController").AddComponent<GameController> ();
		menu.popup = PopUpPrefab ();
		menu.GameUpPanel = Engine.Prefab ("GameUp");
		GameUp results = menu.GameUpPanel.AddComponent<GameUp> ();
		// Each name must match a public Text field of GameUp.
		Texts (results, menu.GameUpPanel, "LevelRewardCash", "LevelRewardGold", "BonusRewardCash", "XPReward", "XPNeededTxt", "LvLTxt", "ScoreTxt");
		Part<Image> (results, "xpBar", menu.GameUpPanel);
		Part<ParticleSystem> (results, "LvLParticles", menu.GameUpPanel);
		results.CollectButtton = Child ("CollectButton", menu.GameUpPanel);
		Child ("Label", results.CollectButtton).AddComponent<Text> ().text = "COLLECT";
		GameObject camera = new GameObject ("AnimalCamera");
		camera.tag = "CameraAnimal";
		camera.AddComponent<Camera> ();
		GameObject ads = new GameObject ("AllAds");
		ads.AddComponent<AllAds> ();
		// Under AllAds, so the tracker lasts as long as the ads do.
		Child ("GoogleAnalytics", ads).AddComponent<GoogleAnalyticsV4> ();
	}

	static void BuildGamePlay ()
	{
		GameObject canvas = new GameObject ("Canvas");
		GameObject controller = new GameObject ("GamePlayController");
		controller.AddComponent<NavMeshAgent> ();
		controller.AddComponent<AudioSource> ();
		GamePlayController gpc = controller.AddComponent<GamePlayController> ();
		gpc.CanvasObj = canvas;
		Texts (gpc, canvas, "GameTimerTxt", "targetText", "progressTxt", "scoreTxt", "hitText", "attackTXT");
		Part<Image> (gpc, "blacky", canvas);
		gpc.ControllerObj = Child ("Controls", canvas);
		gpc.Musics = Child ("Music", controller).AddComponent<AudioSource> ();
		gpc.click = Clip ("click");
		gpc.DieClips = Clip ("die");
		gpc.WinClips = new[] { Clip ("win") };
		gpc.PopObj = PopUpPrefab ();
		gpc.pauseMenu = Engine.Prefab ("PauseMenu");
		Child ("Title", gpc.pauseMenu).AddComponent<Text> ().text = "PAUSED";
		gpc.LoadingObj = Engine.Prefab ("Loading");
		gpc.LoadingObj.AddComponent<Loading> ();
		// Both fields share one prefab.
		gpc.GamePlayMsg = gpc.GameStartMsg = Engine.Prefab ("GamePlayMsg");
		gpc.GamePlayMsg.AddComponent<Animator> ();
		GamePlayMsgs msg = gpc.GamePlayMsg.AddComponent<GamePlayMsgs> ();
		Part<Text> (msg, "TitleOfMsg", gpc.GamePlayMsg);
		Part<Image> (msg, "strip", gpc.GamePlayMsg);
		gpc.DeerObj = AnimalPrefab ("Deer", Animal.Animals.Deer);
		gpc.BearObj = AnimalPrefab ("Bear", Animal.Animals.Bear);
		gpc.BoarObj = AnimalPrefab ("Rhino", Animal.Animals.Rhino);
		gpc.RabitObj = AnimalPrefab ("Rabit", Animal.Animals.Rabit);

		// A straight track: the start, then a waypoint every 40 m for each checkpoint.
		WaypointPath path = new GameObject ("Path").AddComponent<WaypointPath> ();
		// The checkpoint count is read when the scene is built, so "pref GPCheckpoints 3" before
		// "play" gives 4 waypoints at z = 0, 40, 80, 120. With no key set, the default 0 gives 2
		// waypoints.
		int points = Math.Max (2, PlayerPrefs.GetInt ("GPCheckpoints") + 1);
		path.waypoints = new Transform[points];
		string[] events = new string[points];
		for (int i = 0; i < points; i++) {
			path.waypoints [i] = Child ("Waypoint" + i, path.gameObject).transform;
			path.waypoints [i].position = new Vector3 (0, 0, 40 * i);
			// Every waypoint after the start raises "checkPoint"; the start raises nothing.
			events [i] = i > 0 ? "checkPoint" : "";
		}
		GameObject jeep = new GameObject ("Jeep");
		jeep.AddComponent<AudioSource> ();
		hoMove mover = jeep.AddComponent<hoMove> ();
		mover.pathContainer = path;
		mover.events = events;
		AutoCar car = jeep.AddComponent<AutoCar> ();
		car.JeepIdle = Clip ("jeep idle");
		car.JeepMove = Clip ("jeep move");
		// The tyres are children of the jeep, so AutoCar's broadcasts reach them.
		for (int i = 0; i < 4; i++)
			Child ("Tyre" + i, jeep).AddComponent<VehicleTyre> ();
		GameObject player = Child ("Player", jeep);
		player.tag = "Player";
		// The jeep sits at the origin, so this world position is also the player's local offset.
		player.transform.position = new Vector3 (0, 1.5f, 0);
		player.AddComponent<FPSInputControllerMobile> ();
	}

	static GameObject AnimalPrefab (string name, Animal.Animals type)
	{
		GameObject prefab = Engine.Prefab (name);
		prefab.AddComponent<NavMeshAgent> ();
		prefab.AddComponent<AudioSource> ();
		// The clip names match the walk, run, idle and attack names set below, so
		// Animation.GetClip can find each one.
		prefab.AddComponent<Animation> ().clips = Array.ConvertAll (new[] { "walk", "run", "idle", "attack" }, n => {
			AnimationClip clip = new AnimationClip ();
			clip.name = n;
			return clip;
		});
		Animal animal = prefab.AddComponent<Animal> ();
		animal.TypeOfAnimal = type;
		animal.isStop = true;
		animal.walkAnim = new[] { "walk" };
		animal.runAnim = new[] { "run" };
		animal.idleAnim = new[] { "idle" };
		animal.attackAnim = "attack";
		animal.WalkSpeed = new Vector2 (1, 2);
		animal.RunSpeed = new Vector2 (6, 8);
		animal.attackSound = animal.playerDamage = Clip ("attack");
		// Mask 1 lets Physics.Raycast hit only SphereColliders on layer 0.
		animal.raycastLayers = 1;
		animal.Skin = Child ("Skin", prefab).AddComponent<SkinnedMeshRenderer> ();
		animal.Skin.sharedMaterials = new[] { new Material () };
		animal.Mats = new[] { new Material (), new Material () };
		return prefab;
	}
}
