using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh scene of the host's, with empty prefs and nothing held.
public class game
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every one; tests cannot run
	/// side by side because host and scene state are static.
	/// </summary>
	public game ()
	{
		File.Delete(PlayerPrefs.path);
		playerControl.pause = false;
		host.ended = Application.quitting = false;
		Input.held.Clear();
	}

	protected static void Load (string level)
	{
		host.Load(level);
		// Sounds started while loading are dropped, so Played sees only later ones.
		AudioSource.started.Clear();
	}

	protected static void Do (params string[] lines)
	{
		foreach (var line in lines) host.Command(line);
	}

	protected static GameObject Obj (string name)
	{
		return Scene.objects.Find(o => o.name == name);
	}

	protected static T Get<T> (string name) where T : Component
	{
		return (T)Obj(name).GetComponent(typeof(T));
	}

	protected static bool Drawn (string start)
	{
		return GUI.drawn.Exists(d => d.StartsWith(start));
	}

	protected static bool Played (string clip)
	{
		return AudioSource.started.Contains(clip);
	}

	// The stage, with the player put at (x, z) on the ground; returns his control.
	protected static playerControl Stage (float x = 0, float z = 0)
	{
		Load("stage");
		Put("Player", x, z);
		return Get<playerControl>("Player");
	}

	protected static void Put (string name, float x, float z)
	{
		// y = -12.5 is ground height for every Put.
		Obj(name).transform.position = new Vector3(x, -12.5f, z);
	}
}
