// Stand-in for the Unity engine's Time, Input, Screen, SleepTimeout, Application, PlayerPrefs,
// Debug and Handheld: only the members the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; } = Engine.FrameTime;
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		public static float time { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The host presses, moves and lifts one pointer that is both the mouse and a touch.</summary>
	public static class Input
	{
		static bool _down, _up;
		static TouchPhase _phase;
		public static Vector3 mousePosition;

		public static void Press(float x, float y) { mousePosition = new Vector3(x, y, 0); _down = true; _phase = TouchPhase.Began; }
		public static void Drag(float x, float y) { mousePosition = new Vector3(x, y, 0); if (_down) _phase = TouchPhase.Moved; }
		public static void Release() { if (_down) { _down = false; _up = true; _phase = TouchPhase.Ended; } }
		internal static void Reset() { _down = _up = false; mousePosition = Vector3.zero; }

		internal static void EndFrame()
		{
			_up = false;
			if (_down) _phase = TouchPhase.Stationary;
		}

		/// <summary>
		/// Only button 0 can ever be down, unlike Unity, which also reports the right and middle
		/// buttons as 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && _down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _up; }
		public static int touchCount { get { return _down || _up ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
			return new Touch { position = mousePosition, phase = _phase };
		}
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static int sleepTimeout;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static int loadedLevel { get { return Engine.loadedScene; } }
		public static string loadedLevelName { get { return Engine.SceneName(Engine.loadedScene); } }
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name)); }
		/// <summary>
		/// Only sets Engine.quitRequested, unlike Unity, which closes the running player.
		/// </summary>
		public static void Quit() { Engine.quitRequested = true; }
	}

	/// <summary>Kept in a plain text file, one "kind key value" a line, read by Load and written by Save.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string _path;

		public static void Load(string path)
		{
			_path = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split(new[] { ' ' }, 3);
				if (p.Length < 3) continue;
				string v = Uri.UnescapeDataString(p[2]);
				if (p[0] == "int") values[p[1]] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[0] == "float") values[p[1]] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[p[1]] = v;
			}
		}

		public static void Save()
		{
			if (_path == null) return;
			List<string> lines = new List<string>();
			foreach (var kv in values) lines.Add(Line(kv.Key, kv.Value));
			File.WriteAllLines(_path, lines);
		}

		static string Line(string key, object v)
		{
			string kind = v is int ? "int" : v is float ? "float" : "string";
			return kind + " " + key + " " + Uri.EscapeDataString(Convert.ToString(v, CultureInfo.InvariantCulture));
		}

		/// <summary>Every key with its kind and value, sorted, as the Save file holds them.</summary>
		public static IEnumerable<string> Lines()
		{
			List<string> keys = new List<string>(values.Keys);
			keys.Sort(StringComparer.Ordinal);
			foreach (string k in keys) yield return Line(k, values[k]);
		}

		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Handheld
	{
		/// <summary>
		/// Only writes a log line, unlike Unity, which vibrates the handheld device.
		/// </summary>
		public static void Vibrate() { Debug.Log("[device] vibrate"); }
	}
}
