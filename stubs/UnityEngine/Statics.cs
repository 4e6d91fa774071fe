// Stand-in for the Unity engine's static services (a host that can't run here): time, input,
// screen, stored settings, scene loading, immediate-mode GUI and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		Backspace = 8,
		Escape = 27
	}

	// Touches and released keys last for the frame the host set them for.
	public static class Input
	{
		public static Touch[] touches { get { return Host.touches.ToArray (); } }

		public static bool GetKeyUp (KeyCode key)
		{
			return Host.keys.Contains (key);
		}
	}

	public static class Screen
	{
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	// Ints kept in a text file, one "key<TAB>value" a line, read at first use, written on each SetInt.
	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		public static string path {
			set {
				file = value;
				values = null;
			}
		}

		static Dictionary<string, int> Values {
			get {
				if (values == null)
					values = File.Exists (file)
						? File.ReadAllLines (file).Select (l => l.Split ('\t')).ToDictionary (p => p [0], p => int.Parse (p [1]))
						: new Dictionary<string, int> ();
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Values [key] = value;
			File.WriteAllLines (file, values.Select (p => p.Key + "\t" + p.Value));
		}
	}

	public static class Application
	{
		// Done at the start of the next frame.
		public static void LoadLevel (int index)
		{
			Host.pendingLevel = index;
		}

		public static void Quit ()
		{
			Host.QuitAsked = true;
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("open URL: " + url);
			Host.Opened.Add (url);
		}
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState ();
		public int fontSize;
	}

	// Records what is drawn in the frame, for the example's screen print and the tests.
	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;

		public static void Label (Rect position, string text, GUIStyle style)
		{
			Host.Drawn.Add ("label " + text);
		}

		public static void DrawTexture (Rect position, Texture image)
		{
			Host.Drawn.Add ("texture alpha " + color.a.ToString ("0.##", System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	// A sprite is there when Resources/<name>.png is in the program's folder.
	public static class Resources
	{
		public static Object Load (string path, Type systemTypeInstance)
		{
			if (systemTypeInstance != typeof(Sprite) || !File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png")))
				return null;
			return new Sprite { name = path };
		}

		public static T Load<T> (string path) where T : Object
		{
			return Load (path, typeof(T)) as T;
		}
	}
}
