// Stand-in for the Unity engine: time, screen and input, all set by the host that runs the frames.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, A, D, G, P, S, W }

	public static class Input
	{
		public static HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static bool mouseDown;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

		public static bool GetKeyDown(string name)
		{
			KeyCode key;
			return System.Enum.TryParse(name, true, out key) && GetKeyDown(key);
		}

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		/// <summary>
		/// Unlike Unity, Vertical here jumps straight to 1, 0 or -1 from W and S alone, and any
		/// other axis reads 0.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			if (axisName != "Vertical") return 0;
			return (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}
}
