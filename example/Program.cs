// The example host: starts the game in scene 0 and runs the commands typed on standard input, one a
// line (see README).
using System;
using System.Globalization;
using UnityEngine;

// The builder must be set first, since EngineHost.LoadLevel calls it directly to compose scene 0
// here and every later scene.
EngineHost.sceneBuilder = Scenes.Build;
EngineHost.LoadLevel (0);
string line;
while ((line = Console.ReadLine ()) != null) {
	// RemoveEmptyEntries folds runs of spaces into one break, so a blank or all-space line yields
	// no words and falls to the empty case.
	string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
	try {
		switch (words.Length == 0 ? "" : words[0]) {
		case "frames":
			EngineHost.Frames (int.Parse (words[1]));
			break;
		case "hold":
			// InvariantCulture makes "1.5" parse the same on any machine locale; the two numbers
			// are screen pixels with the origin at the bottom left.
			EngineHost.Hold (float.Parse (words[1], CultureInfo.InvariantCulture), float.Parse (words[2], CultureInfo.InvariantCulture));
			break;
		case "release":
			EngineHost.Release ();
			break;
		case "click":
			// The name is taken from the trimmed line after "click ", not from words, so a button
			// text with spaces such as "Player 3" stays whole.
			EngineHost.Click (line.Trim ().Substring (6));
			break;
		case "gui":
			// Frame clears this list just before each OnGUI pass, so it holds only the latest
			// frame's calls; run at least one frame before asking.
			EngineHost.guiCalls.ForEach (Console.WriteLine);
			break;
		case "objects":
			foreach (GameObject obj in EngineHost.Objects ())
				Console.WriteLine (describe (obj));
			break;
		case "prefs":
			foreach (var pref in PlayerPrefs.values)
				Console.WriteLine (pref.Key + " = " + pref.Value);
			break;
		case "load":
			EngineHost.LoadLevel (int.Parse (words[1]));
			break;
		case "screen":
			// The new size feeds the screen positions that describe prints and every later
			// ScreenToWorldPoint call.
			Screen.width = int.Parse (words[1]);
			Screen.height = int.Parse (words[2]);
			break;
		case "quit":
			return;
		case "":
			break;
		default:
			Console.WriteLine ("unknown command: " + words[0]);
			break;
		}
	} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
		// A missing argument (IndexOutOfRangeException) or an unparsable number (FormatException)
		// lands here; any other exception is not caught.
		Console.WriteLine ("usage: frames N | hold X Y | release | click NAME | gui | objects | prefs | load N | screen W H | quit");
	}
}

// Name, tag, world and screen position, and whether its sprite is shown.
static string describe (GameObject obj)
{
	Vector3 world = obj.transform.position;
	Camera cam = Camera.main;
	// The orthographic view spans 2 × orthographicSize world units over the screen height: size
	// 4.5 on a 900-pixel-high screen gives 100 pixels per unit.
	float pixelsPerUnit = Screen.height / (2 * cam.orthographicSize);
	// This inverts Camera.ScreenToWorldPoint: with a 1600 by 900 screen and the camera at x and y
	// 0, world (2, -1) maps to screen (1000, 350).
	string text = string.Format (CultureInfo.InvariantCulture, "{0} [{1}] world {2} screen ({3:F0}, {4:F0})", obj.name, obj.tag, world,
		Screen.width / 2f + (world.x - cam.transform.position.x) * pixelsPerUnit, Screen.height / 2f + (world.y - cam.transform.position.y) * pixelsPerUnit);
	Renderer renderer = obj.GetComponent<Renderer> ();
	// Checked first, so an enabled sprite with alpha below 1 reports see-through rather than
	// shown.
	if (renderer is SpriteRenderer sprite && renderer.enabled && sprite.color.a < 1)
		return text + " see-through";
	// An object without a renderer gets no visibility word.
	return renderer == null ? text : text + (renderer.enabled ? " shown" : " hidden");
}
