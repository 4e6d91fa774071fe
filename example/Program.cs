// The example: loads scene 0 and plays it from typed commands, one a line (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		// A file named as the first argument, else standard input.
		TextReader input = args.Length > 0 ? new StreamReader (args [0]) : Console.In;
		// Load only queues level 0; the Frame after it builds the scene and runs every Start
		// before the first command is read.
		Scene.Load ();
		Host.Frame ();
		string line;
		while (!Host.QuitAsked && (line = input.ReadLine ()) != null) {
			string[] words = line.Split (new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines whose first word starts with # are skipped.
			if (words.Length == 0 || words [0].StartsWith ("#"))
				continue;
			// A failing command prints its message and the loop goes on. Failures include an
			// unknown word, a missing argument and an object not found.
			try {
				Run (words);
			} catch (Exception e) {
				Console.WriteLine (words [0] + ": " + e.Message);
			}
		}
		if (Host.QuitAsked)
			Console.WriteLine ("quit");
	}

	/// <summary>
	/// Only active objects are found, so anything under a hidden popup is reported missing.
	/// </summary>
	static GameObject Find (string name)
	{
		GameObject go = GameObject.Find (name);
		if (go == null)
			throw new ArgumentException ("no active object named " + name);
		return go;
	}

	static float Number (string word)
	{
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static void Run (string[] words)
	{
		switch (words [0]) {
		case "click":
			// The rest of the line is the name, so click Main Camera works for names with spaces.
			GameObject button = Find (string.Join (" ", words.Skip (1)));
			Host.Send (button, "OnPress", true);
			Host.Send (button, "OnPress", false);
			Host.Send (button, "OnClick", null);
			Host.Frame ();
			break;
		case "touch":
			// Phase names match ignoring case, as in touch 240 400 began; the touch lasts one
			// frame.
			Host.AddTouch (Number (words [1]), Number (words [2]), (TouchPhase)Enum.Parse (typeof(TouchPhase), words [3], true));
			Host.Frame ();
			break;
		case "key":
			Host.ReleaseKey ((KeyCode)Enum.Parse (typeof(KeyCode), words [1], true));
			Host.Frame ();
			break;
		case "hit":
			Host.Contact (Find (words [1]), Find (words [2]));
			Host.Frame ();
			break;
		case "wait":
			// Whole frames at 60 a second, rounded: wait 0.5 runs 30.
			Host.Run (Number (words [1]));
			break;
		case "show":
			foreach (GameObject root in Host.Roots)
				Show (root, 0);
			foreach (string drawn in Host.Drawn)
				Console.WriteLine ("GUI " + drawn);
			break;
		default:
			throw new ArgumentException ("unknown command; use click, touch, key, hit, wait or show");
		}
	}

	// Each active object, indented by depth, with its position and what it shows.
	static void Show (GameObject go, int depth)
	{
		// An inactive object hides its whole subtree.
		if (!go.activeSelf)
			return;
		string line = new string (' ', 2 * depth) + go.name + " " + go.transform.position;
		UILabel label = go.GetComponent<UILabel> ();
		if (label != null)
			line += " label \"" + label.text + "\"";
		UISprite sprite = go.GetComponent<UISprite> ();
		if (sprite != null)
			line += " sprite \"" + sprite.spriteName + "\"";
		SpriteRenderer renderer = go.GetComponent<SpriteRenderer> ();
		if (renderer != null && renderer.sprite != null)
			line += " renders \"" + renderer.sprite.name + "\"";
		if (go.rigidbody2D != null)
			line += " velocity " + go.rigidbody2D.velocity;
		Console.WriteLine (line);
		for (int i = 0; i < go.transform.childCount; i++)
			Show (go.transform.GetChild (i).gameObject, depth + 1);
	}
}
