using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host at a scene with the given PlayerPrefs lines ("int cash 100"), runs its
/// commands, and keeps what the game logged.
/// </summary>
public sealed class Play : IDisposable
{
	readonly StringWriter _log = new StringWriter();
	readonly TextWriter _console = Console.Out;
	public readonly string prefsPath = Path.GetTempFileName();
	public readonly Host host;

	public Play(string scene, params string[] prefs)
	{
		File.WriteAllLines(prefsPath, prefs);
		Console.SetOut(_log);
		UnityEngine.Random.InitState(7);
		host = new Host(scene, prefsPath, _log);
	}

	/// <summary>The game scene with the intro already seen this session.</summary>
	public static Play Game(params string[] prefs)
	{
		IntroManager.isFirstTime = true;
		return new Play("main", prefs);
	}

	public Play Do(params string[] lines) { foreach (string l in lines) host.Execute(l); return this; }
	public Play Wait(float seconds) { host.Wait(seconds); return this; }
	public string Log { get { return _log.ToString(); } }
	public int Count(string line) { int n = 0; foreach (string l in Log.Split('\n')) if (l.TrimEnd() == line) n++; return n; }
	public GameObject Find(string name) { return Host.Find(name); }
	public T Get<T>(string name) where T : class { return Find(name).GetComponent<T>(); }
	/// <summary>A copy of the prefab where the ship is.</summary>
	public GameObject AtShip(GameObject prefab) { return (GameObject)Object.Instantiate(prefab, Find("Ship").transform.position, Quaternion.identity); }

	/// <summary>A copy of the prefab 50 ahead of the camera, on the screen's centre.</summary>
	public GameObject Ahead(GameObject prefab)
	{
		Transform cam = Find("Camera").transform;
		return (GameObject)Object.Instantiate(prefab, cam.position + cam.forward * 50, cam.rotation);
	}

	public int Children(string name) { return Find(name).transform.childCount; }
	/// <summary>An angle from 0..360 as -180..180.</summary>
	public static float Signed(float angle) { return angle > 180 ? angle - 360 : angle; }
	public static string Pref(string line) { foreach (string l in PlayerPrefs.Lines()) if (l.StartsWith(line)) return l; return null; }

	public void Dispose()
	{
		Console.SetOut(_console);
		File.Delete(prefsPath);
	}
}
