// The host: does Unity's part. It loads a scene (scenes.cs), runs its frames and takes typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class host
{
	public static bool ended;
	public static string level;
	/// <summary>
	/// Behaviours that have already had Start in this scene; Load empties it so the next scene's
	/// behaviours start afresh.
	/// </summary>
	static HashSet<Behaviour> started = new HashSet<Behaviour>();
	/// <summary>
	/// Keyed by the type's full name plus the message; a null result is stored too, so a type
	/// without the method is searched only once.
	/// </summary>
	static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

	static void Main (string[] args)
	{
		// With no argument the title is loaded; if the scene is unknown, no command is read at
		// all.
		if (!Load(args.Length > 0 ? args[0] : "title")) return;
		string line;
		while (!ended && (line = Console.ReadLine()) != null) Command(line);
	}

	public static bool Load (string level)
	{
		Scene.objects.Clear();
		started.Clear();
		Application.levelToLoad = null;
		// The name is set before the build, so it holds the requested scene even when Build
		// rejects it.
		host.level = level;
		if (scenes.Build(level)) return true;
		Console.WriteLine("no scene " + level);
		return false;
	}

	// One frame of 1/60 s: Start for what is new, then Update, then OnGUI (GUI colour white at its start), then a level load or a quit.
	public static void Frame ()
	{
		// Each frame adds exactly 1/60 s of game time, whatever the real time taken, so a test's
		// waits map to fixed frame counts.
		Time.deltaTime = 1 / 60f;
		Time.time += Time.deltaTime;
		GUI.drawn.Clear();
		GUI.color = new Color(1, 1, 1, 1);
		// Each pass takes a fresh list, so a behaviour created during this frame's Start pass
		// still gets this frame's Update and OnGUI, and gets its Start on the next frame.
		foreach (var b in Live()) if (started.Add(b)) Message(b, "Start");
		// Alive is checked again because an earlier behaviour in this pass may have disabled,
		// deactivated or removed this one after the list was taken.
		foreach (var b in Live()) if (Alive(b)) Message(b, "Update");
		foreach (var b in Live()) if (Alive(b)) Message(b, "OnGUI");
		// Presses and the click last one frame; held keys stay until Hold takes them away.
		Input.pressed.Clear();
		Input.mouseDown = false;
		// A load or quit waits until every behaviour has had its frame, so the rest of the frame
		// runs in the old scene.
		var level = Application.levelToLoad;
		if (level != null && Load(level)) Console.WriteLine("level: " + level);
		if (Application.quitting)
		{
			Console.WriteLine("quit");
			ended = true;
		}
	}

	public static void Run (float seconds)
	{
		// Frame count is seconds times 60, rounded: wait 0.017 gives 1.02, so one frame; 0.05
		// gives 3; 0.5 gives 30.
		for (var i = 0; i < Math.Round(seconds * 60) && !ended; i++) Frame();
	}

	static List<MonoBehaviour> Live ()
	{
		return Scene.objects.Where(go => go.activeSelf).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
	}

	static bool Alive (Behaviour b)
	{
		return b.enabled && b.gameObject.activeSelf && Scene.objects.Contains(b.gameObject);
	}

	// Calls a message method, public or not, as Unity does; an error is printed and the game goes on.
	static void Message (Behaviour b, string name)
	{
		var key = b.GetType().FullName + "." + name;
		MethodInfo method;
		// Only parameterless instance methods match, so an overload that takes arguments is never
		// called.
		if (!methods.TryGetValue(key, out method))
			methods[key] = method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		try
		{
			if (method != null) method.Invoke(b, null);
		}
		catch (TargetInvocationException e)
		{
			// Only an exception thrown inside the message arrives wrapped like this; its inner
			// exception is printed and the frame goes on.
			Console.WriteLine("error: " + b.GetType().Name + "." + name + ": " + e.InnerException);
		}
	}

	public static void Command (string line)
	{
		// Empty words are dropped, so extra spaces don't change the verb or the count; an empty
		// line gives the verb "" and ends as an unknown command.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float a = 0, b = 0;
		List<KeyCode> keys = null;
		var verb = w.Length > 0 ? w[0] : "";
		// Each verb needs its exact word count and parsable arguments. Press is a hold of 1/60 s,
		// which Run rounds to one frame. Mouse moves the pointer without running a frame.
		if (verb == "wait" && w.Length == 2 && Number(w[1], out a)) Run(a);
		else if (verb == "hold" && w.Length == 3 && Keys(w[1], out keys) && Number(w[2], out a)) Hold(keys, a);
		else if (verb == "press" && w.Length == 2 && Keys(w[1], out keys)) Hold(keys, 1 / 60f);
		else if (verb == "mouse" && w.Length == 3 && Number(w[1], out a) && Number(w[2], out b)) Input.mousePosition = new Vector3(a, b, 0);
		else if (verb == "click" && w.Length == 1)
		{
			Input.mouseDown = true;
			Frame();
		}
		else if (verb == "look" && w.Length == 1)
		{
			// Drawn items come from the last frame; sounds are those started since the previous
			// look, cleared here.
			foreach (var d in GUI.drawn) Console.WriteLine(d);
			foreach (var s in AudioSource.started) Console.WriteLine("sound: " + s);
			AudioSource.started.Clear();
		}
		else if (verb == "where" && w.Length >= 2) Where(line.Substring(line.IndexOf(verb) + verb.Length).Trim());
		else Console.WriteLine("unknown command: " + line);
	}

	/// <summary>
	/// Keys count as pressed in the first frame only, because Frame clears pressed, and as held for
	/// every frame of the hold.
	/// </summary>
	static void Hold (List<KeyCode> keys, float seconds)
	{
		Input.held.UnionWith(keys);
		Input.pressed.UnionWith(keys);
		Run(seconds);
		Input.held.ExceptWith(keys);
	}

	/// <summary>
	/// The name is the rest of the line after the verb, trimmed, so it may contain spaces.
	/// </summary>
	static void Where (string name)
	{
		var go = Scene.objects.Find(o => o.name == name);
		if (go == null)
		{
			Console.WriteLine("no object " + name);
			return;
		}
		Console.WriteLine(name + " position " + go.transform.position + " euler " + go.transform.eulerAngles + " active " + go.activeSelf);
		foreach (var c in go.components)
		{
			var b = c as Behaviour;
			Console.WriteLine("  " + c.GetType().Name + (b == null ? "" : " enabled " + b.enabled));
		}
	}

	static bool Number (string s, out float value)
	{
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	static bool Keys (string s, out List<KeyCode> keys)
	{
		keys = new List<KeyCode>();
		foreach (var name in s.Split('+'))
		{
			KeyCode key;
			// Names are case-insensitive and joined by +, as in A+D. A number naming no key, None,
			// or an empty or unknown part rejects the whole list.
			if (!Enum.TryParse(name, true, out key) || key == KeyCode.None || !Enum.IsDefined(key)) return false;
			keys.Add(key);
		}
		return true;
	}
}
