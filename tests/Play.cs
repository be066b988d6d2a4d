using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Opens a scene of the example (example/Scenes.cs) as the program does, and reads what it holds.
/// </summary>
static class Play
{
	static StringWriter log;

	static Play ()
	{
		Scenes.Register ();
	}

	// A fresh start: no saved values, time running from 0, and a new log.
	static void Fresh ()
	{
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Time.time = 0;
		TimeController.timeToCompleteLevel = 0;
		Console.SetOut (log = new StringWriter ());
	}

	public static void Open (string scene, params (string key, int value)[] prefs)
	{
		Fresh ();
		foreach ((string key, int value) in prefs)
		{
			PlayerPrefs.SetInt (key, value);
		}
		Host.Load (scene);
		Host.Run (0.5f);
	}

	// The example itself (example/Program.cs), from its start, played by these command lines.
	public static void Example (params string[] lines)
	{
		Fresh ();
		Console.SetIn (new StringReader (string.Join ("\n", lines)));
		Program.Main ();
	}

	public static void GamePlay (int level, int weapon = 0)
	{
		Open ("Game_Play", ("LevelNo", level), ("LevelOpen", level), ("WeaponNo", weapon));
	}

	public static GameObject Find (string name) => Host.Find (name);
	public static T Get<T> (string name) => Host.Find (name).GetComponent<T> ();
	public static bool Active (string name) => Host.Find (name).activeInHierarchy;
	public static int Count (string name) => Host.Objects.Count (o => o.name == name);
	public static int Logged (string line) => log.ToString ().Split ('\n').Count (l => l == line);
	public static GamePlayController Controller => Get<GamePlayController> ("GameController");
	public static GamePlayUIController UI => Get<GamePlayUIController> ("GameControllerUI");
	public static BulletController Bullets => Get<BulletController> ("GameController");

	// A contact from a new object with that tag, as the example's contact commands make it.
	public static GameObject Touch (string target, string tag, string message = "OnCollisionEnter")
	{
		GameObject other = new GameObject (tag) { tag = tag };
		other.AddComponent<Rigidbody> ().isKinematic = true;
		other.AddComponent<BoxCollider> ();
		Host.Contact (Find (target), other, message);
		return other;
	}

	public static void Stay (string target, string zone, int frames)
	{
		for (int k = 0; k < frames; k++)
		{
			Host.Contact (Find (target), Find (zone), "OnTriggerStay");
			Host.Step ();
		}
	}
}
