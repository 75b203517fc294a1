// Stand-in for the part of the Unity engine that runs a game: it builds scenes from code, steps
// frames (Start, FixedUpdate, Update, coroutines, then destruction and scene loads at the end of the
// frame) and makes prefabs that are not in the scene. Not Unity's code and not Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> (), doomed = new List<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		internal static bool building;
		internal static string scene, pending;
		static int frame;
		/// <summary>Every line the game logged.</summary>
		public static readonly List<string> log = new List<string> ();

		/// <summary>Says how the scene of that name is built.</summary>
		public static void Scene (string name, Action build) { scenes [name] = build; }

		/// <summary>An object that stays out of the scene until it is instantiated.</summary>
		public static GameObject Prefab (string name)
		{
			GameObject go = new GameObject (name);
			go.prefab = true;
			return go;
		}

		/// <summary>The live, active objects, in the order they were made.</summary>
		public static List<GameObject> Active () { return objects.FindAll (go => go.live && go.activeInHierarchy); }

		/// <summary>Starts the game afresh in the named scene: a new install, with the game's statics
		/// cleared as a domain reload does.</summary>
		public static void Boot (string name)
		{
			objects.Clear ();
			doomed.Clear ();
			routines.Clear ();
			log.Clear ();
			PlayerPrefs.values.Clear ();
			UnityEngine.Random.generator = new System.Random (0);
			Time.timeScale = 1;
			Time.time = 0;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies ())
				if (a.GetName ().Name == "Assembly-CSharp")
					foreach (Type t in a.GetTypes ())
						foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
							if (!f.IsLiteral && !f.IsInitOnly)
								f.SetValue (null, f.FieldType.IsValueType ? Activator.CreateInstance (f.FieldType) : null);
			Load (name);
		}

		/// <summary>One frame of the given length in real seconds.</summary>
		public static void Step (float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (Behaviour b in Running ())
				if (!b.started) {
					b.started = true;
					Call (b, "Start");
				}
			foreach (string phase in new[] { "FixedUpdate", "Update" })
				foreach (Behaviour b in Running ())
					if (b.started)
						Call (b, phase);
			foreach (Routine r in routines.ToArray ())
				if (r.owner == null)
					routines.Remove (r);
				else if (r.frame < frame && Time.time >= r.until)
					Advance (r);
			// A scene loaded now counts as this frame's, so what its Awake destroys goes with the rest.
			if (pending != null)
				Load (pending);
			foreach (GameObject go in doomed.ToArray ())
				Kill (go);
			doomed.Clear ();
		}

		static List<Behaviour> Running ()
		{
			List<Behaviour> list = new List<Behaviour> ();
			foreach (GameObject go in Active ())
				foreach (Behaviour b in go.GetComponents<Behaviour> ())
					if (b.enabled && b.awoken)
						list.Add (b);
			return list;
		}

		static void Load (string name)
		{
			pending = null;
			foreach (GameObject go in objects.ToArray ())
				if (!go.transform.root.gameObject.persistent)
					Kill (go);
			scene = name;
			Time.timeSinceLevelLoad = 0;
			int first = objects.Count;
			building = true;
			scenes [name] ();
			building = false;
			foreach (GameObject go in objects.GetRange (first, objects.Count - first))
				foreach (Component c in go.components.ToArray ())
					Wake (c);
		}

		static void Kill (GameObject go)
		{
			foreach (GameObject g in go.transform.Hierarchy ()) {
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
				objects.Remove (g);
			}
			go.transform.SetParent (null, false);
		}

		/// <summary>Awake, then OnEnable, once the component's object is live and active.</summary>
		internal static void Wake (Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || !c.gameObject.live || !c.gameObject.activeInHierarchy)
				return;
			if (!b.awoken) {
				b.awoken = true;
				Call (b, "Awake");
			}
			if (b.enabled)
				Call (b, "OnEnable");
		}

		internal static void WakeAll (GameObject root)
		{
			foreach (GameObject go in root.transform.Hierarchy ())
				foreach (Component c in go.components.ToArray ())
					Wake (c);
		}

		/// <summary>Copies the object with its children and components; references into the original
		/// point at the copy's own parts, others stay shared.</summary>
		internal static GameObject Clone (GameObject original, Vector3? position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = Copy (original, null, map);
			if (position.HasValue) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component)
					foreach (FieldInfo f in pair.Key.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
						f.SetValue (pair.Value, Map (f.GetValue (pair.Key), map));
			WakeAll (copy);
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject (parent == null ? original.name + "(Clone)" : original.name);
			go.tag = original.tag;
			go.layer = original.layer;
			go.activeSelf = original.activeSelf;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.SetParent (parent, false);
			map [original] = go;
			map [original.transform] = go.transform;
			foreach (Component c in original.components)
				if (!(c is Transform)) {
					Component n = (Component)Activator.CreateInstance (c.GetType ());
					n.gameObject = go;
					go.components.Add (n);
					map [c] = n;
				}
			foreach (Transform child in original.transform.children)
				Copy (child.gameObject, go.transform, map);
			return go;
		}

		static object Map (object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals (o, null) && map.ContainsKey (o))
				return map [o];
			Array a = value as Array;
			if (a == null)
				return value;
			Array b = (Array)a.Clone ();
			for (int i = 0; i < a.Length; i++)
				b.SetValue (Map (a.GetValue (i), map), i);
			return b;
		}

		internal static void Run (MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine ();
			r.owner = owner;
			r.body = body;
			routines.Add (r);
			Advance (r);
		}

		static void Advance (Routine r)
		{
			if (!r.body.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.until = Time.time + (wait == null ? 0 : wait.seconds);
			r.frame = frame;
		}

		/// <summary>Calls the method of that name, of any access, taking no argument or the one given;
		/// false when the component has none.</summary>
		public static bool Call (Component c, string name, params object[] args)
		{
			Type type = c.GetType ();
			string key = type.FullName + "." + name + "/" + args.Length;
			MethodInfo m;
			if (!methods.TryGetValue (key, out m)) {
				for (Type t = type; m == null && t != null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == name && mi.GetParameters ().Length == args.Length)
							m = mi;
				methods [key] = m;
			}
			if (m == null)
				return false;
			ParameterInfo[] ps = m.GetParameters ();
			for (int i = 0; i < args.Length; i++)
				args [i] = Convert.ChangeType (args [i], ps [i].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
			m.Invoke (c, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}

		internal static void Write (object message)
		{
			log.Add (message.ToString ());
			Console.WriteLine (message);
		}
	}
}
