using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message with one button. The button runs the popup's action, then closes it: "ok" only
/// closes, "addreward" pays 100 cash, "incGold" 10 gold, "review" opens the store page and
/// "sens" ends the pause of the first round's hint.
/// </summary>
public class PopUp : MonoBehaviour
{
	public Text Title;
	public Text Message;
	public Text ButtonText;
	private string action;

	public void setPopUp (string title, string message, string buttonText, string action)
	{
		Title.text = title;
		Message.text = message;
		ButtonText.text = buttonText;
		this.action = action;
	}

	public void buttonAction ()
	{
		if (action == "addreward") {
			FindObjectOfType<GameController> ().UpdateCash (100);
		} else if (action == "incGold") {
			FindObjectOfType<GameController> ().UpdateGold (10);
		} else if (action == "review") {
			Application.OpenURL ("market://details?id=" + Application.bundleIdentifier);
			// GameUp asks for a review only while it is not done.
			PlayerPrefs.SetString ("Review", "Done");
		} else if (action == "sens") {
			FindObjectOfType<GamePlayController> ().setPauseStatus (false);
		}
		Destroy (gameObject);
	}
}
