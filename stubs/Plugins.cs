// Stand-ins for two plug-ins: the waypoint path follower (hoMove and its path) and the mobile
// first-person input controller. Small working replacements written from AutoCar's calls.
using UnityEngine;

/// <summary>The path: its waypoints in order.</summary>
public class WaypointPath : MonoBehaviour
{
	public Transform[] waypoints;
}

/// <summary>Moves its object from waypoint to waypoint at speed; on reaching one it sends the
/// message named in events at that index, if any. With repeat it goes round again.</summary>
public class hoMove : MonoBehaviour
{
	public WaypointPath pathContainer;
	public float speed = 5f;
	public bool repeat;
	public int currentPoint;
	public string[] events = new string[0];
	bool paused;

	public void Pause () { paused = true; }

	public void Resume () { paused = false; }

	void Update ()
	{
		Transform[] points = pathContainer.waypoints;
		int next = repeat ? (currentPoint + 1) % points.Length : currentPoint + 1;
		if (paused || next >= points.Length)
			return;
		Vector3 way = points [next].position - transform.position;
		float step = speed * Time.deltaTime;
		if (way.magnitude > 0.01f)
			transform.rotation = Quaternion.LookRotation (way);
		if (way.magnitude > step) {
			transform.position += way.normalized * step;
			return;
		}
		transform.position = points [next].position;
		currentPoint = next;
		if (next < events.Length && !string.IsNullOrEmpty (events [next]))
			SendMessage (events [next]);
	}
}

/// <summary>The player's look and fire input, switched on and off by the jeep.</summary>
public class FPSInputControllerMobile : MonoBehaviour
{
	public bool canControl;
}
