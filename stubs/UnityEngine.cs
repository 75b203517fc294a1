// Stand-in for the Unity engine (UnityEngine): objects and components, transforms, coroutines,
// messages, Time, PlayerPrefs, Application and scene loading. Not Unity's code: written from the
// game's calls, with only the members they use. Host.Engine runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Host;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public enum TextAnchor
	{
		LowerCenter
	}

	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		static bool Dead (Object o) { return ReferenceEquals (o, null) || o.destroyed; }

		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static bool operator == (Object a, Object b) { return Dead (a) || Dead (b) ? Dead (a) && Dead (b) : ReferenceEquals (a, b); }

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return !Dead (o); }

		public override bool Equals (object o) { return this == o as Object; }

		public override int GetHashCode () { return base.GetHashCode (); }

		/// <summary>
		/// Only a GameObject can be cloned in this stub: any other Object fails the cast and
		/// throws. Unity also accepts a component, clones its object and returns the copy's
		/// component.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)(Object)Engine.Clone ((GameObject)(Object)original, null, Quaternion.identity);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)(Object)Engine.Clone ((GameObject)(Object)original, position, rotation);
		}

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy (Object obj) { Engine.doomed.Add ((GameObject)obj); }

		public static void DontDestroyOnLoad (Object target) { ((GameObject)target).transform.root.gameObject.persistent = true; }

		public static Object FindObjectOfType (Type type)
		{
			foreach (GameObject go in Engine.Active ()) {
				Component c = go.GetComponent (type);
				if (c != null)
					return c;
			}
			return null;
		}

		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof(T)); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool activeSelf = true, prefab, persistent;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			Engine.objects.Add (this);
			AddComponent<Transform> ();
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public GameObject gameObject { get { return this; } }

		internal bool live { get { return !destroyed && !transform.root.gameObject.prefab; } }

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			if (!Engine.building)
				Engine.Wake (c);
			return c;
		}

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c))
					return c;
			return null;
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof(T)); }

		public T[] GetComponents<T> () where T : Component { return components.OfType<T> ().ToArray (); }

		public void SetActive (bool value)
		{
			bool was = activeSelf;
			activeSelf = value;
			if (value && !was)
				Engine.WakeAll (this);
		}

		/// <summary>
		/// Any tag with no matching active object gives null here, whether or not the tag is
		/// defined; Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindWithTag (string tag)
		{
			return Engine.Active ().Find (go => go.tag == tag);
		}

		/// <summary>Calls the named method on every component of this object and its children.</summary>
		public void BroadcastMessage (string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (GameObject go in transform.Hierarchy ())
				received |= go.Receive (methodName);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("BroadcastMessage " + methodName + " has no receiver!");
		}

		public void SendMessage (string methodName)
		{
			if (!Receive (methodName))
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		bool Receive (string methodName)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray ())
					received |= Engine.Call (c, methodName);
			return received;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }

		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }

		public void BroadcastMessage (string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.BroadcastMessage (methodName, options);
		}

		public void SendMessage (string methodName) { gameObject.SendMessage (methodName); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub, so setting it calls no OnEnable or OnDisable, which Unity's
		/// enabled property does.
		/// </summary>
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine) { Engine.Run (this, routine); }

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			StartCoroutine (Repeat (methodName, time, repeatRate));
		}

		IEnumerator Repeat (string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds (time);
			while (true) {
				Engine.Call (this, methodName);
				yield return new WaitForSeconds (repeatRate);
			}
		}

		public static void print (object message) { Debug.Log (message); }
	}

	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		internal Transform parent;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform root { get { return parent == null ? this : parent.root; } }

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }

		public void SetParent (Transform parent, bool worldPositionStays)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if (this.parent != null)
				this.parent.children.Remove (this);
			this.parent = parent;
			if (parent != null)
				parent.children.Add (this);
			if (worldPositionStays) {
				position = p;
				rotation = r;
			}
		}

		internal IEnumerable<GameObject> Hierarchy ()
		{
			yield return gameObject;
			foreach (Transform child in children.ToArray ())
				foreach (GameObject go in child.Hierarchy ())
					yield return go;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		/// <summary>Scaled, as are the others but timeScale.</summary>
		public static float deltaTime, timeScale = 1, timeSinceLevelLoad, time;
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Write (message); }

		public static void LogError (object message) { Engine.Write ("Error: " + message); }

		/// <summary>Nothing is drawn: there is no renderer.</summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept only in this process's memory; Unity writes PlayerPrefs to storage so they survive
		/// a restart.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		/// <summary>A key missing or stored as another type gives the default, as in Unity.</summary>
		static T Get<T> (string key, T fallback)
		{
			object v;
			return values.TryGetValue (key, out v) && v is T ? (T)v : fallback;
		}

		public static string GetString (string key) { return Get (key, ""); }

		public static int GetInt (string key) { return Get (key, 0); }

		public static float GetFloat (string key) { return Get (key, 0f); }

		public static void SetString (string key, string value) { values [key] = value; }

		public static void SetInt (string key, int value) { values [key] = value; }

		public static void SetFloat (string key, float value) { values [key] = value; }

		public static bool HasKey (string key) { return values.ContainsKey (key); }

		public static void DeleteKey (string key) { values.Remove (key); }
	}

	public static class Application
	{
		/// <summary>
		/// Fixed strings in this stub; Unity reads these from the project's player settings. The
		/// tests count log lines that contain them.
		/// </summary>
		public static readonly string productName = "Hunting", version = "1.0", bundleIdentifier = "com.example.hunting";

		public static string loadedLevelName { get { return Engine.scene; } }

		/// <summary>No browser or store here: the address is logged.</summary>
		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// A plain field in this stub: setting it changes nothing on a device, unlike Unity's
		/// Screen.sleepTimeout.
		/// </summary>
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene is swapped at the end of the frame.</summary>
		public static void LoadScene (string sceneName) { Engine.pending = sceneName; }
	}
}
