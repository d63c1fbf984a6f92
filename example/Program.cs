/*
 * Drives the registered scenes from text commands read from standard input. Main loads the scene
 * named by the first argument, or "Main Menu", just before the first line that is not set, gdpr,
 * blank or a comment, so preferences and the consent flag apply before any scene is built. Run
 * turns each command's words into simulated touches or keys followed by frame steps, messages sent
 * to named objects, or printed state. Object names are turned into screen points through the
 * cameras SceneKit records.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example host: registers this game's scenes, loads the one named on the command line and
/// plays the player's part from commands on standard input, one a line (see README.md).
/// </summary>
public static class Program
{
	/// <summary>
	/// The last touch point, where release and the end of a tap lift the finger; after a drag it is
	/// the drag's final point.
	/// </summary>
	static Vector2 touchPosition;

	public static void Main(string[] args)
	{
		Scenes.Register();
		bool started = false;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// The first scene loads before the first command that needs it, after any set or gdpr.
			string verb = line.Trim().Split(' ')[0];
			if (!started && verb != "set" && verb != "gdpr" && verb != "" && !verb.StartsWith("#"))
			{
				started = true;
				Engine.LoadScene(args.Length > 0 ? args[0] : "Main Menu");
			}
			Command(line);
		}
	}

	/// <summary>Carries out one command line; a line it cannot follow is answered with "?".</summary>
	public static void Command(string line)
	{
		// Splits on any run of spaces; a line starting with # is a comment.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		// Only format, index and argument errors become "?" replies, so a bad number, too few
		// words or an unknown name is reported and reading goes on. Other exceptions propagate.
		try { Run(words); }
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			Console.WriteLine("? " + line + ": " + e.Message);
		}
		Engine.FlushLog();
	}

	static void Run(string[] w)
	{
		// Every word after the verb, joined back with single spaces, or null for a bare verb.
		string name = w.Length > 1 ? string.Join(" ", w.Skip(1)) : null;
		switch (w[0])
		{
			case "set":
				// A value that parses as int is stored as an int pref; otherwise the rest of the
				// line is stored as a string. For example, "set Level 3" stores the int 3.
				if (int.TryParse(w[2], out int number)) PlayerPrefs.SetInt(w[1], number);
				else PlayerPrefs.SetString(w[1], string.Join(" ", w.Skip(2)));
				break;
			case "gdpr": MoPubAndroid.IsGdprApplicable = w[1] == "on"; break;
			case "tap": Touch(Point(name), TouchPhase.Began); Touch(touchPosition, TouchPhase.Ended); break;
			case "press": Touch(Point(name), TouchPhase.Began); break;
			case "release": Touch(touchPosition, TouchPhase.Ended); break;
			case "drag":
				// The last two words are the offset and the words between them and the verb are
				// the name. For example, "drag Joystick 50 0" presses on Joystick and moves in
				// five 10-pixel steps, with no release.
				Vector2 from = Point(string.Join(" ", w.Skip(1).Take(w.Length - 3)));
				var by = new Vector2(Number(w[w.Length - 2]), Number(w[w.Length - 1]));
				Touch(from, TouchPhase.Began);
				for (int i = 1; i <= 5; i++) Touch(from + by * (i / 5f), TouchPhase.Moved);
				break;
			case "key": Engine.PressKey(Enum.Parse<KeyCode>(w[1])); Engine.RunFrames(1); break;
			case "wait": Engine.Run(Number(w[1])); break;
			case "send":
				// Shrinks n until the first n words after the verb name an object; n stops at 1
				// without checking. For example, "send Zoom lever SetValue 0.5" settles on "Zoom
				// lever", method SetValue, value "0.5".
				int n = w.Length - 2;
				while (n > 1 && SceneKit.Find(string.Join(" ", w.Skip(1).Take(n))) == null) n--;
				string value = w.Length > n + 2 ? string.Join(" ", w.Skip(n + 2)) : null;
				// An argument that names an object is passed as that object, else as an
				// invariant-culture float, else as text.
				object arg = value == null ? null : (object)SceneKit.Find(value) ?? (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : value);
				Object(string.Join(" ", w.Skip(1).Take(n))).SendMessage(w[n + 1], arg);
				break;
			case "focus": Engine.SendApplicationFocus(w[1] == "on"); Engine.RunFrames(1); break;
			case "pause": Engine.SendApplicationPause(w[1] == "on"); Engine.RunFrames(1); break;
			case "show": Console.WriteLine(name == null ? Describe() : Describe(Object(name))); break;
			default: Console.WriteLine("? unknown command " + w[0]); break;
		}
	}

	/// <summary>
	/// Invariant culture makes a dot the decimal separator on any machine.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static GameObject Object(string name)
	{
		// A missing name throws ArgumentException, which Command reports as a "?" reply.
		return SceneKit.Find(name) ?? throw new ArgumentException("no object named " + name);
	}

	static void Touch(Vector2 position, TouchPhase phase)
	{
		touchPosition = position;
		Engine.SetTouch(0, position, phase);
		// Each touch change gets its own frame, so scripts see every phase separately.
		Engine.RunFrames(1);
	}

	/// <summary>The object's screen point, as seen by the topmost camera that has it in view.</summary>
	static Vector2 Point(string name)
	{
		Vector3 position = Object(name).transform.position;
		// Cameras are tried highest depth first, and destroyed or disabled ones are skipped.
		foreach (Camera camera in SceneKit.cameras.Where(c => c && c.enabled).OrderByDescending(c => c.depth))
		{
			Vector3 p = camera.WorldToScreenPoint(position);
			// z > 0 keeps only points in front of the camera, and the point must fall on screen,
			// edges included.
			if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) return p;
		}
		throw new ArgumentException(name + " is in no camera's view");
	}

	static string Describe()
	{
		return "scene: " + Application.loadedLevelName + "\ntime scale: " + Time.timeScale.ToString(CultureInfo.InvariantCulture)
			+ "\nprefs: " + string.Join(", ", Engine.Prefs.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value))
			+ "\nlabels: " + string.Join(" | ", Engine.Labels);
	}

	static string Describe(GameObject go)
	{
		string text = go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", position " + go.transform.position
			+ ", euler " + go.transform.eulerAngles + ", scale " + go.transform.localScale;
		TextMesh mesh = go.GetComponent<TextMesh>();
		if (mesh != null) text += ", text \"" + mesh.text + "\"";
		// A sprite renderer's sprite takes precedence over a UI Image's.
		Sprite sprite = go.GetComponent<SpriteRenderer>()?.sprite ?? go.GetComponent<Image>()?.sprite;
		if (sprite) text += ", sprite " + sprite.name;
		AudioSource source = go.GetComponent<AudioSource>();
		if (source != null)
			text += ", audio " + (source.isPlaying ? "playing " + source.clip?.name : "stopped") + (source.lastOneShot ? ", last one-shot " + source.lastOneShot.name : "");
		string clip = go.GetComponent<Animation>()?.playingClip;
		if (clip != null) text += ", animation " + clip;
		Camera camera = go.GetComponent<Camera>();
		if (camera != null) text += ", field of view " + camera.fieldOfView;
		Enemy enemy = go.GetComponent<Enemy>();
		if (enemy != null) text += ", health " + enemy.health;
		Way_Points track = go.GetComponent<Way_Points>();
		if (track != null) text += ", node " + track.currentNodeIndex;
		return text;
	}
}
