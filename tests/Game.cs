// Drives scene 0 the way the example does: the example's own builder, PlayerPrefs in a fresh file
// and the scripts' statics as a new start of the program has them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
	static readonly Dictionary<FieldInfo, object> statics = typeof(LevelManager).Assembly.GetTypes ()
		.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where (f => !f.IsLiteral && !f.IsInitOnly).ToDictionary (f => f, f => f.GetValue (null));
	static readonly string[] powers = { "LONG", "SLOW", "BULLET", "MULTI", "CATCH", "LIFE", "LASER", "FLIP", "WRAP" };
	readonly string prefs = Path.GetTempFileName ();

	protected Game ()
	{
		PlayerPrefs.path = prefs;
	}

	// No script may throw on any job's path.
	public void Dispose ()
	{
		File.Delete (prefs);
		Assert.Empty (Host.Errors);
	}

	// A new start of the program: scene 0 loaded and one frame run.
	protected static void Start ()
	{
		foreach (KeyValuePair<FieldInfo, object> field in statics)
			field.Key.SetValue (null, field.Value);
		Scene.Load ();
		Host.Frame ();
	}

	// Level 1 from the home screen, the first-game help closed, past the paddle's quarter second.
	protected static void Play ()
	{
		Start ();
		Click ("Play");
		Click ("Button_1_To_30");
		if (Active ("HelpClose"))
			Click ("HelpClose");
		Wait (0.3f);
	}

	// Aims straight up from the held ball and lets go.
	protected static void Launch ()
	{
		Touch (240f, 600f, TouchPhase.Moved);
		Touch (240f, 600f, TouchPhase.Ended);
	}

	protected static GameObject Find (string name)
	{
		GameObject go = GameObject.Find (name);
		Assert.True (go != null, "no active " + name);
		return go;
	}

	protected static bool Active (string name)
	{
		return GameObject.Find (name) != null;
	}

	protected static string Text (string name)
	{
		return Find (name).GetComponent<UILabel> ().text;
	}

	protected static string SpriteOf (string name)
	{
		return Find (name).GetComponent<UISprite> ().spriteName;
	}

	protected static Vector2 Velocity (string name)
	{
		return Find (name).rigidbody2D.velocity;
	}

	protected static void Click (string name)
	{
		GameObject button = Find (name);
		Host.Send (button, "OnPress", true);
		Host.Send (button, "OnPress", false);
		Host.Send (button, "OnClick", null);
		Host.Frame ();
	}

	protected static void Touch (float x, float y, TouchPhase phase)
	{
		Host.AddTouch (x, y, phase);
		Host.Frame ();
	}

	protected static void Key (KeyCode key)
	{
		Host.ReleaseKey (key);
		Host.Frame ();
	}

	protected static void Hit (string a, string b)
	{
		Hit (Find (a), Find (b));
	}

	protected static void Hit (GameObject a, GameObject b)
	{
		Host.Contact (a, b);
		Host.Frame ();
	}

	protected static void Wait (float seconds)
	{
		Host.Run (seconds);
	}

	protected static void Place (string name, float x, float y)
	{
		Find (name).transform.position = new Vector3 (x, y, 0f);
	}

	// The level in play, or null between levels.
	protected static GameObject Level ()
	{
		Transform all = Find ("AllLevels").transform;
		for (int i = 0; i < all.childCount; i++)
			if (all.GetChild (i).gameObject.activeSelf)
				return all.GetChild (i).gameObject;
		return null;
	}

	protected static List<GameObject> Bricks ()
	{
		List<GameObject> bricks = new List<GameObject> ();
		GameObject level = Level ();
		for (int i = 0; level != null && i < level.transform.childCount; i++)
			if (level.transform.GetChild (i).name != "brick_5")
				bricks.Add (level.transform.GetChild (i).gameObject);
		return bricks;
	}

	// Breaks every brick of the level in play with the ball.
	protected static void BreakLevel ()
	{
		GameObject ball = Find ("Ball");
		for (List<GameObject> bricks = Bricks (); bricks.Count > 0; bricks = Bricks ()) {
			foreach (GameObject brick in bricks)
				Host.Contact (ball, brick);
			Host.Frame ();
		}
	}

	// Clears the level in play and fades on to the next.
	protected static void NextLevel ()
	{
		BreakLevel ();
		Click ("OkButton");
		Wait (4.1f);
	}

	// Sets the random seed so that the next powers to come down are these.
	protected static void Seed (params string[] names)
	{
		for (int seed = 0; ; seed++) {
			UnityEngine.Random.seed = seed;
			if (names.All (n => UnityEngine.Random.Range (1, 10) == Array.IndexOf (powers, n) + 1)) {
				UnityEngine.Random.seed = seed;
				return;
			}
		}
	}

	// The ball hits the first brick marked with a power, which comes down as the first name that
	// its level allows.
	protected static GameObject DropPower (params string[] names)
	{
		GameObject brick = Bricks ().First (b => {
			MonoBehaviour script = b.GetComponent<MonoBehaviour> ();
			return (bool)script.GetType ().GetField ("isPowerActive").GetValue (script);
		});
		Seed (names);
		Hit (Find ("Ball"), brick);
		return Find ("Power");
	}

	protected static void TakePower (string name)
	{
		DropPower (name);
		Hit ("Power", "Paddle");
	}
}
