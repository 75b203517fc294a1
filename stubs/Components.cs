// Stand-in for Unity's built-in components (UnityEngine, UnityEngine.UI): audio, animation, camera,
// particles and renderer hold plain state, as nothing is heard or drawn; navigation runs on flat
// ground at y = 0 and raycasts hit SphereCollider obstacles. Only the members the game calls.
using System;
using Host;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AnimationClip : Object
	{
	}

	public class Material : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, isPlaying;

		public void Play () { isPlaying = true; }

		public void Stop () { isPlaying = false; }

		public void PlayOneShot (AudioClip clip) { }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public AnimationClip[] clips = new AnimationClip[0];
		string playing;

		public bool IsPlaying (string name) { return playing == name; }

		public void CrossFade (string animation) { playing = animation; }

		public AnimationClip GetClip (string name) { return Array.Find (clips, c => c.name == name); }
	}

	public class Animator : Behaviour
	{
		public string trigger;

		public void SetTrigger (string name) { trigger = name; }
	}

	public class Camera : Behaviour
	{
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying = true;

		public void Play (bool withChildren) { isPlaying = true; }

		public void Stop (bool withChildren) { isPlaying = false; }
	}

	public class SkinnedMeshRenderer : Component
	{
		public Material[] sharedMaterials = new Material[0];

		/// <summary>A copy, as in Unity: changes count only once assigned back.</summary>
		public Material[] materials { get { return (Material[])sharedMaterials.Clone (); } set { sharedMaterials = (Material[])value.Clone (); } }
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int (LayerMask mask) { return mask.value; }

		public static implicit operator LayerMask (int value) { LayerMask m; m.value = value; return m; }
	}

	public class NavMeshPath
	{
	}

	public struct NavMeshHit
	{
		public Vector3 position;
	}

	public static class NavMesh
	{
		/// <summary>The ground is the plane y = 0; a point farther than maxDistance from it misses,
		/// with an infinite position.</summary>
		public static bool SamplePosition (Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			bool found = Math.Abs (sourcePosition.y) <= maxDistance;
			hit.position = found ? new Vector3 (sourcePosition.x, 0, sourcePosition.z) : new Vector3 (float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
			return found;
		}
	}

	/// <summary>Walks straight toward its destination at speed, turning to face it when updateRotation
	/// is set; acceleration is kept but not modelled.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, acceleration = 8;
		public bool updateRotation = true;
		public NavMeshPath path = new NavMeshPath ();
		Vector3? destination;
		bool stopped;

		public float remainingDistance { get { return destination.HasValue ? Vector3.Distance (transform.position, destination.Value) : 0; } }

		public bool SetDestination (Vector3 target)
		{
			destination = target;
			return true;
		}

		public void Stop (bool stopUpdates) { stopped = true; }

		void Update ()
		{
			if (stopped || !destination.HasValue)
				return;
			Vector3 way = destination.Value - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = way.magnitude <= step ? destination.Value : transform.position + way.normalized * step;
			if (updateRotation && step > 0 && way.magnitude > 0.01f)
				transform.rotation = Quaternion.LookRotation (new Vector3 (way.x, 0, way.z));
		}
	}

	/// <summary>An obstacle for Physics.Raycast: a sphere about its object's position.</summary>
	public class SphereCollider : Component
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest SphereCollider on the given layers along the ray; one that holds the
		/// origin is not hit, as in Unity.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo.distance = float.PositiveInfinity;
			Vector3 d = direction.normalized;
			foreach (GameObject go in Engine.Active ()) {
				SphereCollider s = go.GetComponent<SphereCollider> ();
				if (s == null || (layerMask & (1 << go.layer)) == 0)
					continue;
				Vector3 oc = origin - go.transform.position;
				float b = Vector3.Dot (oc, d), c = Vector3.Dot (oc, oc) - s.radius * s.radius, disc = b * b - c;
				if (c <= 0 || disc < 0)
					continue;
				float t = -b - (float)Math.Sqrt (disc);
				if (t >= 0 && t <= maxDistance && t < hitInfo.distance)
					hitInfo.distance = t;
			}
			return hitInfo.distance <= maxDistance;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public float alpha = 1;

		/// <summary>The fade is not drawn: the alpha it ends at is kept.</summary>
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale) { this.alpha = alpha; }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public float fillAmount = 1;
	}
}
