using UnityEngine;

/// <summary>
/// Main menu. Keeps cash, gold, XP, level and total score in PlayerPrefs, and shows the results
/// screen when the menu opens after a round ("GameStatus" GameUp or GameOver).
/// </summary>
public class GameController : MonoBehaviour
{
	public GameObject popup;
	public GameObject GameUpPanel;
	public string CurrentMenuName = "MainMenu";
	public int currentLvl;
	/// <summary>
	/// XP needed for the next level; it grows with the level.
	/// </summary>
	public int nextTargetXp;

	void Awake ()
	{
		currentLvl = PlayerPrefs.HasKey ("Level") ? PlayerPrefs.GetInt ("Level") : 1;
		nextTargetXp = currentLvl * 100;
	}

	void Start ()
	{
		string status = PlayerPrefs.GetString ("GameStatus");
		if (status == "GameUp" || status == "GameOver") {
			GameObject results = Instantiate (GameUpPanel);
			results.transform.SetParent (transform, false);
		}
	}

	public void UpdateCash (int cash)
	{
		PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") + cash);
	}

	public void UpdateGold (int gold)
	{
		PlayerPrefs.SetInt ("Gold", PlayerPrefs.GetInt ("Gold") + gold);
	}

	public void UpdateScore (int score)
	{
		PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") + score);
	}

	/// <summary>
	/// Each time the XP reaches nextTargetXp the level rises; what is left over carries on.
	/// </summary>
	public void UpdateXP (int xp)
	{
		int total = PlayerPrefs.GetInt ("XP") + xp;
		while (total >= nextTargetXp) {
			total -= nextTargetXp;
			currentLvl++;
			nextTargetXp = currentLvl * 100;
		}
		PlayerPrefs.SetInt ("XP", total);
		PlayerPrefs.SetInt ("Level", currentLvl);
	}
}
