/*
 * Drives the game from standard input. Main registers the scenes, loads Level_Selection and steps
 * one frame so its scripts wake, then echoes each non-blank, non-# line and hands its words to
 * Play. Play dispatches on the first word: wait runs frames for a span of seconds, and the contact
 * words deliver physics messages with their own frames. Key, pref and tap commands change state
 * and are then followed by one frame, and show prints the scene tree or one object. Tap finds a
 * public method by name and argument count on an active script and calls it through Host.Execute,
 * so an exception is logged and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part. It opens Level_Selection, then reads one command a line from
/// standard input and runs one frame after each (see README.md for the commands).
/// </summary>
public static class Program
{
	public static void Main ()
	{
		Scenes.Register ();
		Host.Load ("Level_Selection");
		// This first Step runs Awake and Start on the new scene's scripts before any command is
		// read.
		Host.Step ();
		string line;
		while ((line = Console.ReadLine ()) != null)
		{
			// A null separator splits on any whitespace, and RemoveEmptyEntries drops the gaps, so
			// "  wait   1" gives ["wait", "1"].
			string[] words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith ("#"))
			{
				continue;
			}
			Console.WriteLine ("> " + string.Join (" ", words));
			Play (words);
		}
	}

	static void Play (string[] words)
	{
		switch (words[0])
		{
		// These cases return and skip the closing Step: Run already steps Math.Round(seconds /
		// 0.02) frames (so "wait 1" is 50 frames), and Contact steps once per delivery.
		case "wait":
			Host.Run (float.Parse (words[1], CultureInfo.InvariantCulture));
			return;
		case "hit":
		case "enter":
		case "stay":
		case "exit":
			Contact (words);
			return;
		case "key":
			// The key goes into Input.released now; the Step at the end of Play moves it into the
			// set GetKeyUp reads, so scripts see it for exactly that one frame.
			Host.ReleaseKey ((KeyCode)Enum.Parse (typeof (KeyCode), words[1]));
			break;
		case "pref":
			// The weapon shop's values: a purchase is not the example's to make.
			if (words[1] == "WeaponNo" || Enumerable.Range (1, 8).Any (n => words[1] == "WeaponBuyStatus" + n))
			{
				Console.WriteLine ("pref " + words[1] + " refused: only the weapon shop and the weapon buttons write it");
				break;
			}
			PlayerPrefs.SetInt (words[1], int.Parse (words[2]));
			break;
		case "show":
			if (words.Length > 1)
			{
				ShowObject (words[1]);
			}
			else
			{
				Console.WriteLine ("scene " + Host.SceneName);
				ShowTree (Host.Objects.Where (o => o.transform.parent == null).Select (o => o.transform), 1);
			}
			break;
		default:
			Tap (words);
			break;
		}
		// Every case that breaks, including a refused pref or a refused button, still advances one
		// frame.
		Host.Step ();
	}

	// The taps that a button sends, by the button's name before its number.
	static readonly Dictionary<string, string> buttons = new Dictionary<string, string> {
		{ "OnBtnLevel", "Level" }, { "onBtnMission", "Mission" }, { "SelectedWeapon", "WeaponButton" }
	};

	// A tap on a button: the public method of that name on a script of the current scene. A tap
	// that a button sends goes through only while that button is usable, as the engine's does.
	static void Tap (string[] words)
	{
		string prefix;
		// Only a button word followed by a number is checked, e.g. "OnBtnLevel 3" looks up the
		// object Level3; other taps skip the check.
		if (words.Length > 1 && buttons.TryGetValue (words[0], out prefix))
		{
			GameObject o = Host.Find (prefix + words[1]);
			Button button = o ? o.GetComponent<Button> () : null;
			// The mission buttons are built disabled and the level buttons non-interactable, so
			// their taps stop here until a script changes them.
			if (!button || !button.enabled || !button.interactable)
			{
				Console.WriteLine ("the button " + prefix + words[1] + " is not usable");
				return;
			}
		}
		// The first active script in scene order that has a public instance method with this name
		// and argument count wins; a later script with the same method is not called.
		foreach (MonoBehaviour script in Host.Objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<MonoBehaviour> ()))
		{
			MethodInfo method = script.GetType ().GetMethods (BindingFlags.Public | BindingFlags.Instance)
				.FirstOrDefault (m => m.Name == words[0] && m.GetParameters ().Length == words.Length - 1);
			if (method != null)
			{
				// Each word is converted to its parameter's type with the invariant culture, e.g.
				// "OnBtnLevel 3" calls OnBtnLevel(3) if the parameter is an int.
				object[] args = method.GetParameters ().Select ((p, k) => Convert.ChangeType (words[k + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray ();
				Host.Execute (script, method, args);
				return;
			}
		}
		Console.WriteLine ("no script of this scene has " + words[0] + " with " + (words.Length - 1) + " argument(s)");
	}

	static void Contact (string[] words)
	{
		GameObject target = Host.Find (words[1]);
		if (target == null)
		{
			Console.WriteLine ("no object " + words[1]);
			return;
		}
		GameObject other = Host.Find (words[2]);
		if (other == null)
		{
			// A missing other is made on the spot, named and tagged with the word and given a
			// Rigidbody and an enabled BoxCollider, so tag checks such as "PlayerVan" match and
			// Host.Contact does not skip it.
			other = new GameObject (words[2]) { tag = words[2] };
			other.AddComponent<Rigidbody> ();
			other.AddComponent<BoxCollider> ();
		}
		// Only hit becomes a collision; any word that is not hit, enter or stay, which here means
		// exit, becomes OnTriggerExit.
		string message = words[0] == "hit" ? "OnCollisionEnter" : words[0] == "enter" ? "OnTriggerEnter" : words[0] == "stay" ? "OnTriggerStay" : "OnTriggerExit";
		// An optional fourth word repeats the delivery: "stay Player CarTrigger 5" sends five
		// messages with one frame after each.
		int times = words.Length > 3 ? int.Parse (words[3]) : 1;
		for (int k = 0; k < times; k++)
		{
			Host.Contact (target, other, message);
			Host.Step ();
		}
	}

	static string Describe (GameObject o)
	{
		string line = o.name;
		Text text = o.GetComponent<Text> ();
		Image image = o.GetComponent<Image> ();
		Button button = o.GetComponent<Button> ();
		Animator animator = o.GetComponent<Animator> ();
		if (text)
		{
			// Line breaks become " | " so each object stays on one output line.
			line += " text=\"" + text.text.Replace ("\r\n", " | ").Replace ("\n", " | ") + "\"";
		}
		if (image)
		{
			line += " fill=" + image.fillAmount.ToString ("0.##", CultureInfo.InvariantCulture);
		}
		if (button)
		{
			line += " interactable=" + button.interactable;
		}
		// The state is null until Play has been called, and it is then left out.
		if (animator && animator.state != null)
		{
			line += " state=" + animator.state;
		}
		return line;
	}

	// Active objects, indented under their parents; copies of one name are counted on one line.
	static void ShowTree (System.Collections.Generic.IEnumerable<Transform> items, int depth)
	{
		// Inactive objects are skipped with their whole subtree. Active siblings sharing a name
		// print once with a count such as " x3", and only the first copy's children are shown.
		foreach (IGrouping<string, Transform> same in items.Where (t => t.gameObject.activeSelf).GroupBy (t => t.name))
		{
			Transform t = same.First ();
			Console.WriteLine (new string (' ', 2 * depth) + Describe (t.gameObject) + (same.Count () > 1 ? " x" + same.Count () : ""));
			ShowTree (Enumerable.Range (0, t.childCount).Select (t.GetChild), depth + 1);
		}
	}

	static void ShowObject (string name)
	{
		GameObject o = Host.Find (name);
		if (o == null)
		{
			Console.WriteLine ("no object " + name);
			return;
		}
		Console.WriteLine (Describe (o) + ": active=" + o.activeSelf + " position=" + o.transform.position + " rotation=" + o.transform.eulerAngles
			+ " parent=" + (o.transform.parent ? o.transform.parent.name : "none"));
		foreach (MonoBehaviour script in o.GetComponents<MonoBehaviour> ())
		{
			Console.WriteLine ("  " + script.GetType ().Name + (script.enabled ? "" : " (off)"));
			// Fields declared on Behaviour itself are left out, and static fields are read with a
			// null target.
			foreach (FieldInfo field in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy).Where (f => f.DeclaringType != typeof (Behaviour)))
			{
				Console.WriteLine ("    " + field.Name + " = " + Value (field.GetValue (field.IsStatic ? null : script)));
			}
		}
	}

	static string Value (object value)
	{
		if (value is UnityEngine.Object)
		{
			// Engine objects print by name and arrays recurse, so levelBtn prints as [Level1,
			// Level2, …, Level9].
			return ((UnityEngine.Object)value).name;
		}
		if (value is Array)
		{
			return "[" + string.Join (", ", ((Array)value).Cast<object> ().Select (Value)) + "]";
		}
		return value == null ? "null" : Convert.ToString (value, CultureInfo.InvariantCulture);
	}
}
