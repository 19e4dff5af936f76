// Stand-in for the Unity engine: levels, quitting, saved prefs, the log and the game's resources.
using System;
using System.IO;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static string levelToLoad;
		public static bool quitting;

		public static void LoadLevel(string name) { levelToLoad = name; }
		public static void Quit() { quitting = true; }
	}

	// Kept in a small file in the folder the program runs in, read and written on each call.
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, string> Read()
		{
			var prefs = new Dictionary<string, string>();
			if (File.Exists(path))
			{
				foreach (var line in File.ReadAllLines(path))
				{
					var i = line.IndexOf('=');
					if (i > 0) prefs[line.Substring(0, i)] = line.Substring(i + 1);
				}
			}
			return prefs;
		}

		public static string GetString(string key)
		{
			string value;
			return Read().TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			var prefs = Read();
			prefs[key] = value;
			var lines = new List<string>();
			foreach (var p in prefs) lines.Add(p.Key + "=" + p.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	// The game's resources are the files under src/Assets/Resources/, copied beside the built program (Assets/Resources).
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			var dir = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(dir) || Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Length == 0) return null;
			return new Texture { name = path };
		}

		public static void UnloadAsset(Object assetToUnload) { }
	}
}
