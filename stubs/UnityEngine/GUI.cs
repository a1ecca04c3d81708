// Stand-in for the engine's immediate-mode UnityEngine.GUI: draws nothing and keeps the labels
// drawn in this frame's OnGUI, so that the host can read them back.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static readonly List<string> labels = new List<string>();

		public static Color backgroundColor { get; set; }

		public static void Box(Rect position, string text)
		{
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}

		public static void Label(Rect position, string text)
		{
			labels.Add(text);
		}
	}
}
