/*
 * Moves a jeep along a waypoint path through its hoMove component, switches the engine loop
 * between moving and idle, and tells child objects to start or stop their tyres. OnEnable must run
 * first, because it fetches the components and controllers that Start and the stop and resume
 * calls use.
 */
using UnityEngine;

public class AutoCar : MonoBehaviour
{
	public hoMove AutoCarController;
	public int MyCurrentPoint;
	public int actionPoints;
	public FPSInputControllerMobile PlayerControls;
	public GamePlayController GPC;
	public AudioClip JeepIdle;
	public AudioClip JeepMove;
	public AudioClip GeerUpdate;
	public AudioSource audioPlayer;
	void OnEnable ()
	{
		AutoCarController = GetComponent<hoMove> ();
		GPC = (GamePlayController)FindObjectOfType (typeof(GamePlayController));
		audioPlayer = GetComponent<AudioSource> ();
		PlayerControls = (FPSInputControllerMobile)FindObjectOfType (typeof(FPSInputControllerMobile));
	}

	void Start ()
	{
		// Index of the point after the starting one, so a start at point 0 gives 1.
		actionPoints = AutoCarController.currentPoint + 1;
		PlayerControls.canControl = true;
		if (audioPlayer != null) {
			audioPlayer.loop = true;
			audioPlayer.clip = JeepMove;
			audioPlayer.Play ();
		}
	}

	public void stopCar ()
	{
		AutoCarController.Pause ();
		if (audioPlayer != null) {
			audioPlayer.loop = true;
			audioPlayer.clip = JeepIdle;
			audioPlayer.Play ();
		}
		PlayerControls.canControl = true;
		print ("It gonna stop");
		// DontRequireReceiver avoids an error when no child handles the message; the broadcast in
		// resumeCar has no such option.
		BroadcastMessage ("StopVehicleTyre", SendMessageOptions.DontRequireReceiver);
	}

	public void checkPoint ()
	{
		stopCar ();
		PlayerControls.canControl = true;
	}

	public void MoveNext (bool next)
	{
		AutoCarController.repeat = next;
		resumeCar ();
	}

	public void resumeCar ()
	{
		AutoCarController.Resume ();
		if (audioPlayer != null) {
			audioPlayer.clip = JeepMove;
			audioPlayer.Play ();
		}
		BroadcastMessage ("StartVehicleTyre");
	}

	public Vector3 _getCurrentPosition ()
	{
		// Returns the next waypoint, so currentPoint must be below the path's last index.
		return AutoCarController.pathContainer.waypoints [AutoCarController.currentPoint + 1].position;
	}
}
