// Stand-in for UnityEngine.GUI (immediate-mode GUI): nothing is drawn. The host or a test queues
// clicks, by a button's label or by a point in GUI space (origin top-left), and the frame loop
// calls GUI.NextFrame() at the start of each frame. In that frame's OnGUI the first Button whose
// label or Rect matches a click consumes it and returns true; clicks left over are dropped.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		class Click { public string label; public Vector2? point; }

		static readonly List<Click> pending = new List<Click>();
		static List<Click> current = new List<Click>();

		static GUI() { Engine.Resetting += () => { pending.Clear(); current.Clear(); }; }

		public static void QueueClick(string label) { pending.Add(new Click { label = label }); }
		public static void QueueClick(Vector2 point) { pending.Add(new Click { point = point }); }

		// Called by the frame loop at the start of each frame.
		public static void NextFrame()
		{
			current = new List<Click>(pending);
			pending.Clear();
		}

		public static bool Button(Rect position, string text)
		{
			Click click = current.Find(c => c.label != null ? c.label == text : position.Contains(c.point.Value));
			return click != null && current.Remove(click);
		}

		public static void Box(Rect position, string text) { }
	}
}
