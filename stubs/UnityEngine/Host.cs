// Stand-in for the Unity engine: the frame loop, scenes, coroutines and invokes, contacts, input,
// time, saved values and the log. Host is the stand-in's own API, for the program that plays the
// engine's part (example/) and for the tests; the other classes here are the engine's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 0.02f;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wakeTime;
			public int wakeFrame;
			public bool stopped;
		}

		class Call
		{
			public MonoBehaviour owner;
			public MethodInfo method;
			public float dueTime, repeatRate;
		}

		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		internal static List<GameObject> objects = new List<GameObject> ();
		static List<Routine> routines = new List<Routine> ();
		static List<Call> calls = new List<Call> ();
		internal static int loadedLevel, frame;
		static int pendingLevel = -1;

		// The scene table, in build order: each name with the code that builds its objects.
		public static void AddScene (string name, Action build)
		{
			scenes.RemoveAll (scene => scene.Key == name);
			scenes.Add (new KeyValuePair<string, Action> (name, build));
		}

		internal static int SceneIndex (string name)
		{
			return scenes.FindIndex (scene => scene.Key == name);
		}

		internal static void RequestLoad (int index)
		{
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError ("Scene couldn't be loaded because it has not been added to the build settings");
				return;
			}
			pendingLevel = index;
		}

		// Unloads the current scene (its scripts get OnDestroy) and builds the named one now.
		public static void Load (string name)
		{
			int index = SceneIndex (name);
			foreach (MonoBehaviour script in Scripts ().Where (s => s.awoken).ToList ())
			{
				Send (script, "OnDestroy");
			}
			objects = new List<GameObject> ();
			routines = new List<Routine> ();
			calls = new List<Call> ();
			pendingLevel = -1;
			loadedLevel = index;
			Console.WriteLine ("[scene] " + name);
			scenes[index].Value ();
		}

		public static string SceneName { get { return scenes[loadedLevel].Key; } }

		// The scene object of that name, an active one first.
		public static GameObject Find (string name)
		{
			return objects.Where (o => o.name == name).OrderBy (o => o.activeInHierarchy ? 0 : 1).FirstOrDefault ();
		}

		public static IEnumerable<GameObject> Objects { get { return objects.ToList (); } }

		static IEnumerable<MonoBehaviour> Scripts ()
		{
			return objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		// One frame of FrameTime seconds of unscaled time.
		public static void Step ()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame ();
			foreach (MonoBehaviour script in Scripts ().Where (s => !s.awoken && s.gameObject.activeInHierarchy).ToList ())
			{
				script.awoken = true;
				Send (script, "Awake");
			}
			foreach (MonoBehaviour script in Running ().Where (s => !s.started).ToList ())
			{
				script.started = true;
				Send (script, "Start");
			}
			foreach (MonoBehaviour script in Running ().Where (s => s.started).ToList ())
			{
				Send (script, "Update");
			}
			RunCalls ();
			RunRoutines ();
			foreach (MonoBehaviour script in Running ().Where (s => s.started).ToList ())
			{
				Send (script, "LateUpdate");
			}
			foreach (Rigidbody body in objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Rigidbody> ()).Where (b => b != null && !b.isKinematic))
			{
				body.transform.position += body.velocity * Time.deltaTime;
			}
			Debug.EndFrame ();
			if (pendingLevel >= 0)
			{
				Load (scenes[pendingLevel].Key);
			}
		}

		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / FrameTime); i++)
			{
				Step ();
			}
		}

		static IEnumerable<MonoBehaviour> Running ()
		{
			return Scripts ().Where (s => s.awoken && s.enabled && s.gameObject.activeInHierarchy);
		}

		static MethodInfo Method (Type type, string name, int parameters)
		{
			for (; type != null && type != typeof (MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == parameters);
				if (method != null)
				{
					return method;
				}
			}
			return null;
		}

		// Calls a script's callback; an exception is logged and the frame goes on.
		static void Send (MonoBehaviour script, string name, params object[] args)
		{
			MethodInfo method = Method (script.GetType (), name, args.Length);
			if (method != null)
			{
				Execute (script, method, args);
			}
		}

		// Calls a script's method; an exception is logged, as the engine does.
		public static void Execute (MonoBehaviour script, MethodInfo method, object[] args)
		{
			try
			{
				method.Invoke (script, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException (e.InnerException);
			}
		}

		// Delivers a contact from `other` to the scripts of `target`, as the engine's physics would:
		// OnCollisionEnter/Exit get a Collision, the OnTrigger messages get other's Collider.
		public static void Contact (GameObject target, GameObject other, string message)
		{
			Collider collider = other.GetComponent<Collider> ();
			if (!target.activeInHierarchy || !other.activeInHierarchy || (collider != null && !collider.enabled))
			{
				return;
			}
			object argument = message.StartsWith ("OnCollision") ? new Collision (other) : (object)collider;
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour> ().ToList ())
			{
				Send (script, message, argument);
			}
		}

		public static void ReleaseKey (KeyCode key)
		{
			Input.released.Add (key);
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError ("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return;
			}
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add (routine);
			Advance (routine);
		}

		static void Advance (Routine routine)
		{
			try
			{
				if (!routine.body.MoveNext ())
				{
					routine.stopped = true;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException (e);
				routine.stopped = true;
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.wakeTime = Time.time + (wait == null ? 0 : wait.seconds);
			routine.wakeFrame = frame + 1;
		}

		internal static void StopCoroutines (MonoBehaviour owner)
		{
			foreach (Routine routine in routines.Where (r => r.owner == owner))
			{
				routine.stopped = true;
			}
		}

		// Coroutines wait in scaled time.
		static void RunRoutines ()
		{
			foreach (Routine routine in routines.ToList ())
			{
				if (!routine.stopped && frame >= routine.wakeFrame && Time.time >= routine.wakeTime - 1e-4f)
				{
					Advance (routine);
				}
			}
			routines.RemoveAll (r => r.stopped);
		}

		// A method that needs arguments is not called and an error is logged, as the engine does.
		internal static void Invoke (MonoBehaviour owner, string name, float time, float repeatRate)
		{
			MethodInfo method = Method (owner.GetType (), name, 0);
			if (method == null)
			{
				Debug.LogError ("Trying to Invoke method: " + owner.GetType ().Name + "." + name + " couldn't be called.");
				return;
			}
			calls.Add (new Call { owner = owner, method = method, dueTime = Time.time + time, repeatRate = repeatRate });
		}

		static void RunCalls ()
		{
			foreach (Call call in calls.ToList ().Where (c => Time.time >= c.dueTime - 1e-4f && c.owner.gameObject.activeInHierarchy))
			{
				if (call.repeatRate > 0)
				{
					call.dueTime += call.repeatRate;
				}
				else
				{
					calls.Remove (call);
				}
				Execute (call.owner, call.method, new object[0]);
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
	}

	public enum RuntimePlatform
	{
		WindowsEditor, Android, IPhonePlayer
	}

	public enum KeyCode
	{
		None, Escape, Return, Space, Backspace
	}

	public static class Application
	{
		// The game's target.
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int loadedLevel { get { return Host.loadedLevel; } }

		// Takes effect at the end of the frame.
		public static void LoadLevel (string name)
		{
			Host.RequestLoad (Host.SceneIndex (name));
		}

		public static void LoadLevel (int index)
		{
			Host.RequestLoad (index);
		}
	}

	public static class Input
	{
		internal static HashSet<KeyCode> released = new HashSet<KeyCode> ();
		static HashSet<KeyCode> up = new HashSet<KeyCode> ();

		internal static void NextFrame ()
		{
			up = released;
			released = new HashSet<KeyCode> ();
		}

		public static bool GetKeyUp (KeyCode key)
		{
			return up.Contains (key);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key)
		{
			int value;
			return values.TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	public static class Debug
	{
		static HashSet<string> lastFrame = new HashSet<string> (), thisFrame = new HashSet<string> ();

		// A line logged again in the next frames is printed once.
		public static void Log (object message)
		{
			string line = message + "";
			if (thisFrame.Add (line) && !lastFrame.Contains (line))
			{
				Console.WriteLine (line);
			}
		}

		public static void LogError (object message)
		{
			Log ("Error: " + message);
		}

		public static void LogException (Exception e)
		{
			Log ("Exception: " + e.GetType ().Name + ": " + e.Message);
		}

		internal static void EndFrame ()
		{
			lastFrame = thisFrame;
			thisFrame = new HashSet<string> ();
		}

		public static void DrawRay (Vector3 start, Vector3 direction, Color color)
		{
		}
	}

	public static class Physics
	{
		// Nothing is simulated, so a ray finds nothing.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			return false;
		}
	}
}
