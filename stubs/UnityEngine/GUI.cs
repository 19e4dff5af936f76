// Stand-in for the Unity engine: GUI keeps what each frame draws (no picture) for the host to print.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		public static Color color = new Color(1, 1, 1, 1);
		public static List<string> drawn = new List<string>();

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add(Name(image) + " " + position + " " + color);
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			drawn.Add(Name(image) + " " + position + " coords " + texCoords + " " + color);
		}

		/// <summary>
		/// The style is ignored here, unlike Unity, where it sets the font and colour of the text.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add(text + " " + position + " " + color);
		}

		static string Name(Texture image)
		{
			return image == null ? "none" : image.name;
		}
	}
}
