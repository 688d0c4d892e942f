// The start: a console program that does what the engine's player does. It registers the
// scenes that Scenes.cs builds, loads one, and runs frames and input from typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
	/// <summary>
	/// Main uses this file name when the GAME_PREFS environment variable is not set.
	/// </summary>
	public const string DefaultPrefs = "game.prefs";
	public readonly TextWriter output;

	/// <summary>A fresh start of the game at the named scene, with the PlayerPrefs read from the file.</summary>
	public Host(string scene, string prefsPath, TextWriter output)
	{
		this.output = output;
		// Engine state and the scene list are cleared before registering, and the names are
		// registered in the scenes' build order. "info" and "scores" both get Scenes.Empty, which
		// only adds a manager.
		Engine.Reset();
		Engine.ClearScenes();
		Engine.AddScene("menu", Scenes.Menu);
		Engine.AddScene("main", Scenes.Game);
		Engine.AddScene("shop", Scenes.Shop);
		Engine.AddScene("balls", Scenes.Balls);
		Engine.AddScene("info", Scenes.Empty);
		Engine.AddScene("scores", Scenes.Empty);
		// The prefs are read before LoadScene, so the first scene's scripts see the stored values.
		PlayerPrefs.Load(prefsPath);
		Engine.LoadScene(scene);
		// A negative loadedScene after loading means the name matched no registration. Main turns
		// this exception into exit code 2, before any prefs are saved.
		if (Engine.loadedScene < 0) throw new ArgumentException("no scene named " + scene);
	}

	public bool quit { get { return Engine.quitRequested; } }

	public static int Main(string[] args)
	{
		string prefs = Environment.GetEnvironmentVariable("GAME_PREFS") ?? DefaultPrefs;
		Host host;
		try { host = new Host(args.Length > 0 ? args[0] : "menu", prefs, Console.Out); }
		catch (ArgumentException ex) { Console.Error.WriteLine(ex.Message); return 2; }
		string line;
		while (!host.quit && (line = Console.ReadLine()) != null) host.Execute(line);
		PlayerPrefs.Save();
		return 0;
	}

	public void Wait(float seconds)
	{
		// Time runs at 60 frames per second, so "wait 0.5" runs 30 frames. The loop stops early if
		// a frame requests quitting.
		for (int i = 0, n = (int)Math.Round(seconds * 60); i < n && !quit; i++) Engine.Frame();
	}

	/// <summary>Runs one command line; unknown commands and objects are told, not thrown.</summary>
	public void Execute(string line)
	{
		// Splitting on a null separator array splits on any whitespace, and empty entries are
		// dropped, so repeated spaces are harmless.
		string[] p = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return;
		// A missing token, a number that fails to parse, and a null from Find or GetComponent each
		// end up in one of the three catches below as a printed message.
		try
		{
			switch (p[0])
			{
				case "wait": Wait(Number(p[1])); break;
				case "send":
					// The fourth token is typed by Argument; any tokens after it are ignored.
					if (p.Length > 3) Find(p[1]).SendMessage(p[2], Argument(p[3]));
					else Find(p[1]).SendMessage(p[2]);
					break;
				case "slider": Find(p[1]).GetComponent<Slider>().value = Number(p[2]); break;
				// Any word other than "on" turns the toggle off.
				case "toggle": Find(p[1]).GetComponent<Toggle>().isOn = p[2] == "on"; break;
				// Each input command advances exactly one frame so scripts can see the press, drag
				// or release.
				case "touch": Input.Press(Number(p[1]), Number(p[2])); Engine.Frame(); break;
				case "drag": Input.Drag(Number(p[1]), Number(p[2])); Engine.Frame(); break;
				case "release":
					// With coordinates, release first moves the pointer there, so the final
					// position is seen before the release.
					if (p.Length > 2) Input.Drag(Number(p[1]), Number(p[2]));
					Input.Release(); Engine.Frame();
					break;
				// The object name is everything after the first five characters of the trimmed
				// line, so names containing spaces still match.
				case "show": output.WriteLine(Show(Find(line.Trim().Substring(5).Trim()))); break;
				case "prefs": foreach (string l in PlayerPrefs.Lines()) output.WriteLine(l); break;
				case "quit": Application.Quit(); break;
				default: output.WriteLine("unknown command: " + p[0]); break;
			}
		}
		catch (IndexOutOfRangeException) { output.WriteLine("missing argument: " + line); }
		catch (FormatException) { output.WriteLine("not a number: " + line); }
		catch (NullReferenceException) { output.WriteLine("no such object or part: " + line); }
	}

	/// <summary>
	/// The invariant culture makes "1.5" parse the same under any system locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static object Argument(string s)
	{
		int i; float f;
		// Int is tried before float, so "3" becomes int 3, "3.5" and "1e3" become floats, "true"
		// and "false" become bools, and anything else stays a string.
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		if (s == "true" || s == "false") return s == "true";
		return s;
	}

	/// <summary>The scene's object with that name, active or not.</summary>
	public static GameObject Find(string name)
	{
		GameObject found = null;
		foreach (GameObject go in Engine.sceneObjects)
			if (go.name == name && (found == null || go.activeInHierarchy && !found.activeInHierarchy)) found = go;
		return found;
	}

	public static string Show(GameObject go)
	{
		StringBuilder s = new StringBuilder();
		// Position and rotation are world values; rotation is shown as Euler angles.
		s.Append(go.name).Append(": active ").Append(go.activeInHierarchy).Append(", position ").Append(go.transform.position).Append(", rotation ").Append(go.transform.eulerAngles);
		foreach (object c in go.GetComponents())
		{
			if (c is Text) s.Append(", text \"").Append(((Text)c).text).Append("\" ").Append(((Text)c).color);
			else if (c is Image) s.Append(", image ").Append(((Image)c).color).Append(" fill ").Append(((Image)c).fillAmount.ToString("F2", CultureInfo.InvariantCulture));
			else if (c is Slider) s.Append(", slider ").Append(((Slider)c).value.ToString(CultureInfo.InvariantCulture));
			else if (c is Toggle) s.Append(", toggle ").Append(((Toggle)c).isOn ? "on" : "off");
			else if (c is TextMesh) s.Append(", text \"").Append(((TextMesh)c).text).Append("\"");
			else if (c is UILabel) s.Append(", label \"").Append(((UILabel)c).text).Append("\" ").Append(((UILabel)c).color);
			else if (c is Behaviour && !((Behaviour)c).enabled) s.Append(", ").Append(c.GetType().Name).Append(" disabled");
		}
		return s.ToString();
	}
}
