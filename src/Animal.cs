/*
 * Drives a wild animal that wanders a NavMesh and flees when the shared static Alert flag is set.
 * Bears and rhinos later charge the player and end the game on contact. Start configures the agent
 * and launches move, which picks a random reachable point and later clears isStop. Update reads
 * Alert, isStop and isDirectAlert every frame to choose the animation, speed and next target.
 * During a charge the NavMeshAgent is switched off and movement becomes manual, with FixedUpdate
 * casting rays whose summed steer Update adds to the turn toward the player.
 */
using UnityEngine;
using System.Collections;

public class Animal : MonoBehaviour
{

	public enum Animals
	{
		Deer,
		Bear,
		Rhino,
		Rabit}

	;

	public Animals TypeOfAnimal;
	private Animation anim;
	/// <summary>
	/// True holds the agent at zero speed with the idle clip; move clears it after its wait, so a
	/// calm animal pauses about 5 seconds at each arrival.
	/// </summary>
	public bool isStop;

	/// <summary>
	/// Clip names; move draws one random index into each array and Update uses it without a bounds
	/// check, so each array needs at least one name.
	/// </summary>
	public string[] walkAnim;
	public string[] runAnim;
	public string[] idleAnim;
	public string attackAnim;
	/// <summary>
	/// Static, so one assignment alerts every Animal at once; this class only reads it.
	/// </summary>
	public static bool Alert;
	
	public Vector3 currTarget;
	public NavMeshAgent agent;
	NavMeshPath path;
	
	public Material[] Mats;
	public SkinnedMeshRenderer Skin;
	public GameObject player;
	GamePlayController GPC;
	
	/// <summary>
	/// Inspector value, used unless Start finds the PlayerPrefs series "Sniper" (30) or "Rifle"
	/// (15).
	/// </summary>
	public float walkRadius = 5f;
	public float attackingDistance = 4f;
	int indexOfWalk;
	int indexOfRun;
	int indexOfIdle;
	/// <summary>
	/// Set by searchingForShooterDelay; switches a bear or rhino from agent-driven fleeing to a
	/// direct charge, and nothing here clears it.
	/// </summary>
	bool isDirectAlert;
	public AudioClip attackSound;
	/// <summary>
	/// Lets OnGameOver start only once, even though the attack branch can run on many frames.
	/// </summary>
	bool isOverGame;
	public AudioClip playerDamage;
	/// <summary>
	/// x and y are the min and max for Random.Range; Update draws a fresh speed each frame, so (1,
	/// 3) can give any float from 1 to 3.
	/// </summary>
	public Vector2 WalkSpeed;
	public Vector2 RunSpeed;
	
	void Start ()
	{
		GPC = (GamePlayController)FindObjectOfType (typeof(GamePlayController));
		if (PlayerPrefs.GetString ("GPSeries") == "Sniper") {
			walkRadius = 30f;
		} else if (PlayerPrefs.GetString ("GPSeries") == "Rifle") {
			walkRadius = 15f;
		}
		agent = (NavMeshAgent)gameObject.GetComponent (typeof(NavMeshAgent));
		agent.updateRotation = true;
		path = agent.path;
		player = GameObject.FindWithTag ("Player");
		anim = GetComponent (typeof(Animation)) as Animation;
		// Only deer get a random first material, so Mats must hold at least one entry for deer.
		if (TypeOfAnimal.Equals (Animals.Deer)) {
			Material[] materials = Skin.materials;
			materials [0] = Mats [Random.Range (0, Mats.Length)];
			Skin.materials = materials;
		}
		StartCoroutine (move ());
	}

	public Vector3 getPos ()
	{
		Vector3 finalPos;
		NavMeshHit hit;
		// Random point within walkRadius of the animal, for example radius 15 around (0,0,0) may
		// give (4,-2,9); SamplePosition then snaps it to a NavMesh point within the same radius on
		// area mask 1.
		Vector3 randomDirection = Random.insideUnitSphere * walkRadius;
		randomDirection += transform.position;
		// The bool result is ignored; move treats an infinite x in the returned position as a
		// failed sample.
		NavMesh.SamplePosition (randomDirection, out hit, walkRadius, 1);
		finalPos = hit.position;
		print ("Getting pos again ");
		return finalPos;
	}
	
	IEnumerator LetsChange ()
	{
		
		if (Alert) {
			yield return new WaitForSeconds (2f);
			currTarget = getPos ();
			agent.SetDestination (currTarget);
		} else {
			indexOfIdle = Random.Range (0, idleAnim.Length);
			indexOfWalk = Random.Range (0, walkAnim.Length);
			indexOfRun = Random.Range (0, runAnim.Length);
			isStop = false;
			currTarget = getPos ();
			agent.SetDestination (currTarget);
			yield return new WaitForSeconds (5f);
			isStop = true;
		}
	}
	
	/// <summary>
	/// Chooses a new destination and animation variants, then waits before clearing isStop. The
	/// wait is 0.1 s when alerted, so fleeing resumes almost at once, and 5 s otherwise, so Update
	/// plays the idle clip in the meantime.
	/// </summary>
	IEnumerator move ()
	{
		path = new NavMeshPath ();
		currTarget = getPos ();
		if (currTarget.x != float.PositiveInfinity) {
			agent.SetDestination (currTarget);
			indexOfIdle = Random.Range (0, idleAnim.Length);
			indexOfWalk = Random.Range (0, walkAnim.Length);
			indexOfRun = Random.Range (0, runAnim.Length);
			if (Alert) {
				yield return new WaitForSeconds (0.1f);
			} else {
				yield return new WaitForSeconds (5f);
			}
			isStop = false;
		} else {
			// Retries with a fresh sample; the new coroutine runs up to its first yield straight
			// away, not on the next frame.
			StartCoroutine (move ());
		}
	}
	
	IEnumerator searchingForShooterDelay ()
	{
		// The int overload excludes the upper bound, so the delay is a whole number of seconds
		// from 5 to 14.
		yield return new WaitForSeconds (Random.Range (5, 15));
		isDirectAlert = true;
	}
	
	void Update ()
	{
		// There are three modes: an alerted bear or rhino flees and then charges, any other
		// alerted animal flees between random points, and a calm animal walks and then idles.
		if (Alert) {
			if (TypeOfAnimal.Equals (Animals.Bear) || TypeOfAnimal.Equals (Animals.Rhino)) {
				agent.acceleration = 2;
				agent.speed = Random.Range (RunSpeed.x, RunSpeed.y);
				if (!isDirectAlert) {
					// A new delay coroutine starts each time the run clip has to be restarted, and
					// whichever finishes first sets isDirectAlert.
					if (!anim.IsPlaying (runAnim [indexOfRun])) {
						anim.clip = anim.GetClip (runAnim [indexOfRun]);
						anim.CrossFade (runAnim [indexOfRun]);
						StartCoroutine (searchingForShooterDelay ());
					}
				
					// Within 2 units of the target, move picks the next flee point.
					if (agent.remainingDistance < 2f) {
						StartCoroutine (move ());
					}
				} else {
					// Runs once, because the agent is then disabled: the agent is stopped so it
					// stops driving the transform, and the FixedUpdate raycasts begin.
					if (agent.enabled) {
						agent.Stop (true);
						agent.enabled = false;
						canFindHurdle = true;
					}
					if (smoothRotation) {
						print ("Without:  " + transform.eulerAngles);
						// Applies the avoidance steer at 10 degrees per unit per frame before the
						// slerp pulls back toward the player; for example, -0.75 turns 7.5 degrees
						// left.
						if (newInputSteer != 0) {
							transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y + (newInputSteer) * 10, transform.eulerAngles.z);
							print ("Without:  " + transform.eulerAngles);
						}
						
						Quaternion rotation = Quaternion.LookRotation (player.transform.position - transform.position);
						// The factor is deltaTime times rotationDamping, so at 60 fps with damping
						// 5 about 8% of the remaining angle is closed each frame.
						transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * rotationDamping);
					}
					// Manual forward motion; a runingSpeed of 10 covers 10 units per second.
					transform.position += transform.forward * runingSpeed * Time.deltaTime;
					// While the player stays in range, the attack clip and sound repeat whenever
					// the clip ends, but isOverGame guards the game-over call.
					if (Vector3.Distance (gameObject.transform.position, player.transform.position) < attackingDistance && !anim.IsPlaying (attackAnim)) {
						// Freezes turning and forward motion for the rest of the charge, and
						// nothing here turns them back on.
						smoothRotation = false;
						runingSpeed = 0;
						GetComponent<AudioSource> ().PlayOneShot (attackSound);
						anim.CrossFade (attackAnim);
						if (!isOverGame) {
							StartCoroutine (GPC.OnGameOver ());
							GetComponent<AudioSource> ().PlayOneShot (playerDamage);
							isOverGame = true;
						}
					}
				}
			} else {
				// Non-charging animals redraw their run speed only when the run clip restarts.
				if (!anim.IsPlaying (runAnim [indexOfRun])) {
					anim.clip = anim.GetClip (runAnim [indexOfRun]);
					anim.CrossFade (runAnim [indexOfRun]);
					agent.acceleration = 2;
					agent.speed = Random.Range (RunSpeed.x, RunSpeed.y);
				}
			
				if (agent.remainingDistance < 2f) {
					StartCoroutine (move ());
				}
			}
		} else {
			if (isStop) {
				if (!anim.IsPlaying (idleAnim [indexOfIdle])) {
					anim.clip = anim.GetClip (idleAnim [indexOfIdle]);
					anim.CrossFade (idleAnim [indexOfIdle]);
				}
				
				// Acceleration 60 with a speed of 0 brings the agent to a quick halt while it
				// idles.
				agent.acceleration = 60;
				agent.speed = 0;
			} else {
				if (!anim.IsPlaying (walkAnim [indexOfWalk])) {
					anim.clip = anim.GetClip (walkAnim [indexOfWalk]);
					anim.CrossFade (walkAnim [indexOfWalk]);
				}
				agent.acceleration = 2;
				agent.speed = Random.Range (WalkSpeed.x, WalkSpeed.y);
				// Within 5 units, isStop is set and move starts: the next target is set at once,
				// but the animal stays idle for 5 s. Because isStop is now true, this branch
				// cannot start move again in the meantime.
				if (agent.remainingDistance < 5) {
					isStop = true;
					StartCoroutine (move ());	
				}
			}
		}
	}
	
	#region Public Fields
	
	public bool GUIenabled = false;
	#endregion
	
	#region Private/Protected Fields
	
	private bool raycasting = false;
	public LayerMask raycastLayers;
	private float longRayBraking = 0;
	private bool reversing = false;
	public int wideRayDistance = 20;
	public int tightRayDistance = 20;
	public int longRayDistance = 20;
	public int sideRayDistance = 4;
	public float brakeRaycast = 500;
	public float OffsetValue = 0.3f;
	/// <summary>
	/// Written by FixedRaycasts and read by Update as a yaw change in steps of 10 degrees.
	/// </summary>
	public float newInputSteer = 0f;
	public bool smoothRotation = true;
	public float rotationDamping = 5f;
	public float runingSpeed = 10f;
	private bool canFindHurdle = false;
	
	#endregion
	void FixedUpdate ()
	{
		// Raycasts run only once a charge has disabled the agent.
		if (canFindHurdle) {
			FixedRaycasts ();
		}
	}
	/// <summary>
	/// Casts seven rays from OffsetValue above the pivot: wide at ±25°, tight at ±7°, side at ±90°,
	/// and one straight ahead. A hit at a positive (right) angle gives a negative steer and a hit
	/// on the left gives a positive one, scaled by Lerp from full strength at distance 0 down to
	/// nothing at the ray's range.
	/// </summary>
	private void FixedRaycasts ()
	{
		bool hitWideRight = false;
		bool hitWideLeft = false;
		bool hitTightRight = false;
		bool hitTightLeft = false;
		bool hitSideRight = false;
		bool hitSideLeft = false;
		bool hitLongForward = false;
		Vector3 carDirection = transform.TransformDirection (new Vector3 (0, 0, 1));
		RaycastHit hit;
		float wideRightSteer = 0;
		float wideLeftSteer = 0;
		float tightRightSteer = 0;
		float tightLeftSteer = 0;
		float sideRightSteer = 0;
		float sideLeftSteer = 0;
		Debug.DrawRay (transform.position + new Vector3 (0, OffsetValue, 0), (Quaternion.AngleAxis (25, transform.up) * carDirection) * (wideRayDistance), Color.white);
		Debug.DrawRay (transform.position + new Vector3 (0, OffsetValue, 0), (Quaternion.AngleAxis (-25, transform.up) * carDirection) * (wideRayDistance), Color.white);
		Debug.DrawRay (transform.position + new Vector3 (0, OffsetValue, 0), (Quaternion.AngleAxis (7, transform.up) * carDirection) * (tightRayDistance), Color.white);
		Debug.DrawRay (transform.position + new Vector3 (0, OffsetValue, 0), (Quaternion.AngleAxis (-7, transform.up) * carDirection) * (tightRayDistance), Color.white);
		Debug.DrawRay (transform.position + new Vector3 (0, OffsetValue, 0), (Quaternion.AngleAxis (0, transform.up) * carDirection) * (longRayDistance), Color.white);
		Debug.DrawRay (transform.position + new Vector3 (0, OffsetValue, 0), (Quaternion.AngleAxis (90, transform.up) * carDirection) * (sideRayDistance), Color.white);
		Debug.DrawRay (transform.position + new Vector3 (0, OffsetValue, 0), (Quaternion.AngleAxis (-90, transform.up) * carDirection) * (sideRayDistance), Color.white);
		if (Physics.Raycast (transform.position + new Vector3 (0, OffsetValue, 0), Quaternion.AngleAxis (25, transform.up) * carDirection, out hit, wideRayDistance, raycastLayers)) {
			Debug.DrawRay (transform.position + new Vector3 (0, OffsetValue, 0), (Quaternion.AngleAxis (25, transform.up) * carDirection) * (wideRayDistance), Color.red);
			// For example, a hit at 5 of 20 units gives Lerp(-0.5, 0, 0.25) = -0.375.
			wideRightSteer = Mathf.Lerp (-0.5f, 0, hit.distance / wideRayDistance);
			hitWideRight = true;
		} else {
			wideRightSteer = 0;
			hitWideRight = false;
		}
		if (Physics.Raycast (transform.position + new Vector3 (0, OffsetValue, 0), Quaternion.AngleAxis (-25, transform.up) * carDirection, out hit, wideRayDistance, raycastLayers)) {
			Debug.DrawRay (transform.position + new Vector3 (0, OffsetValue, 0), (Quaternion.AngleAxis (-25, transform.up) * carDirection) * (wideRayDistance), Color.red); //left
			wideLeftSteer = Mathf.Lerp (0.5f, 0, hit.distance / wideRayDistance);
			hitWideLeft = true;
		} else {
			wideLeftSteer = 0;
			hitWideLeft = false;
		}
		if (Physics.Raycast (transform.position + new Vector3 (0, OffsetValue, 0), Quaternion.AngleAxis (7, transform.up) * carDirection, out hit, tightRayDistance, raycastLayers)) {
			Debug.DrawRay (transform.position + new Vector3 (0, OffsetValue, 0), (Quaternion.AngleAxis (7, transform.up) * carDirection) * (tightRayDistance), Color.red);
			// Tight rays weigh up to ±1, twice the wide and side rays.
			tightRightSteer = Mathf.Lerp (-1, 0, hit.distance / tightRayDistance);
			hitTightRight = true;
		} else {
			tightRightSteer = 0;
			hitTightRight = false;
		}
		if (Physics.Raycast (transform.position + new Vector3 (0, OffsetValue, 0), Quaternion.AngleAxis (-7, transform.up) * carDirection, out hit, tightRayDistance, raycastLayers)) {
			Debug.DrawRay (transform.position + new Vector3 (0, OffsetValue, 0), (Quaternion.AngleAxis (-7, transform.up) * carDirection) * (tightRayDistance), Color.red);
			tightLeftSteer = Mathf.Lerp (1, 0, hit.distance / tightRayDistance);
			hitTightLeft = true;
		} else {
			tightLeftSteer = 0;
			hitTightLeft = false;
		}
		if (Physics.Raycast (transform.position + new Vector3 (0, OffsetValue, 0), Quaternion.AngleAxis (90, transform.up) * carDirection, out hit, sideRayDistance, raycastLayers)) {
			Debug.DrawRay (transform.position + new Vector3 (0, OffsetValue, 0), (Quaternion.AngleAxis (90, transform.up) * carDirection) * (sideRayDistance), Color.red);
			sideRightSteer = Mathf.Lerp (-0.5f, 0, hit.distance / sideRayDistance);
			hitSideRight = true;
		} else {
			sideRightSteer = 0;
			hitSideRight = false;
		}
		if (Physics.Raycast (transform.position + new Vector3 (0, OffsetValue, 0), Quaternion.AngleAxis (-90, transform.up) * carDirection, out hit, sideRayDistance, raycastLayers)) {
			Debug.DrawRay (transform.position + new Vector3 (0, OffsetValue, 0), (Quaternion.AngleAxis (-90, transform.up) * carDirection) * (sideRayDistance), Color.red);
			sideLeftSteer = Mathf.Lerp (0.5f, 0, hit.distance / sideRayDistance);
			hitSideLeft = true;
		} else {
			sideLeftSteer = 0;
			hitSideLeft = false;
		}
		// The forward ray only sets longRayBraking; hitLongForward stays false, so this ray never
		// affects raycasting or the steer.
		if (Physics.Raycast (transform.position + new Vector3 (0, OffsetValue, 0), Quaternion.AngleAxis (0, transform.up) * carDirection, out hit, longRayDistance, raycastLayers)) {
			Debug.DrawRay (transform.position + new Vector3 (0, OffsetValue, 0), (Quaternion.AngleAxis (0, transform.up) * carDirection) * (longRayDistance), Color.red);
			longRayBraking = Mathf.Lerp (brakeRaycast, 0, hit.distance / longRayDistance);
		} else {
			longRayBraking = 0;
			reversing = false;
		}
		if (hitWideRight == true || hitWideLeft == true || hitTightRight == true || hitTightLeft == true || hitSideRight == true || hitSideLeft == true || hitLongForward == true) {
			raycasting = true;
		} else {
			raycasting = false;
		}
		if (raycasting) {
			// Each side contributes at most 0.5 + 1 + 0.5, so the total stays within -2 to 2, and
			// hits on opposite sides partly cancel.
			newInputSteer = wideRightSteer + wideLeftSteer + tightRightSteer + tightLeftSteer + sideRightSteer + sideLeftSteer;
		} else {
			newInputSteer = 0;
		}
	}
}
