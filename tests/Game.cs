using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Drives the example's scenes the way a player does.</summary>
static class Game
{
	public static void Run (params string[] commands)
	{
		foreach (string c in commands)
			Program.Command (c);
	}

	/// <summary>A new install in the main menu, with a viewer who watches ads to the end.</summary>
	public static void Start ()
	{
		AdViewer.next = "finished";
		Program.Start ();
	}

	/// <summary>Then a round of that level begun.</summary>
	public static GamePlayController Play (string series, int deers, int bears, int rabits, int checkpoints, float time = 60)
	{
		Start ();
		PlayerPrefs.SetFloat ("GPTime", time);
		Run ("pref GPSeries " + series, "pref GPSeason Summer", "pref GPDeers " + deers, "pref GPBears " + bears, "pref GPRabits " + rabits,
			"pref GPCheckpoints " + checkpoints, "pref CashReward 50", "pref GoldReward 5", "pref XpReward 20", "play", "click Hint buttonAction", "wait 0.1");
		return Object.FindObjectOfType<GamePlayController> ();
	}

	public static int Count (string text)
	{
		return Engine.log.Count (l => l.Contains (text));
	}
}
