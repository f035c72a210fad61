// Stand-in for UnityEngine.GUI (immediate-mode GUI): nothing is drawn. The host or a test queues
// clicks by a button's label, and the frame loop calls GUI.NextFrame() at the start of each frame.
// In that frame's OnGUI the first Button with a clicked label consumes the click and returns true;
// clicks left over are dropped.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		static readonly List<string> pending = new List<string>();
		static List<string> current = new List<string>();

		static GUI() { Engine.Resetting += () => { pending.Clear(); current.Clear(); }; }

		public static void QueueClick(string label) { pending.Add(label); }

		// Called by the frame loop at the start of each frame.
		public static void NextFrame()
		{
			current = new List<string>(pending);
			pending.Clear();
		}

		public static bool Button(Rect position, string text) { return current.Remove(text); }

		public static void Box(Rect position, string text) { }
	}
}
