// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode. There is no device: the host or a
// test queues input (QueueTouch, QueueMouse, QueueKey) and the frame loop calls Input.NextFrame()
// at the start of each frame, which brings in what was queued. A finger's queued touches and the
// queued mouse events land one a frame, in order (a Began then an Ended make a tap over two frames);
// queued keys all land in the next frame and are released in the frame after. As on a phone, the first
// touch also moves and presses the mouse (Unity's simulateMouseWithTouches, on by default).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	// Unity's key codes, those the game uses.
	public enum KeyCode { Escape = 27, B = 98, I = 105, K = 107, P = 112, R = 114, V = 118 }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		struct MouseEvent { public Vector3 position; public bool down; }

		static readonly List<Touch> pendingTouches = new List<Touch>();
		static readonly List<MouseEvent> pendingMouse = new List<MouseEvent>();
		static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
		static readonly Dictionary<int, Vector2> lastTouchPosition = new Dictionary<int, Vector2>();
		static Touch[] currentTouches = new Touch[0];
		static List<KeyCode> keysDown = new List<KeyCode>(), keysUp = new List<KeyCode>();
		static bool mouseHeld, mouseDown, mouseUp;

		static Input() { Engine.Resetting += Clear; }

		public static Vector3 mousePosition { get; private set; }
		// The device's tilt, as the host or a test sets it.
		public static Vector3 acceleration { get; set; }

		public static int touchCount { get { return currentTouches.Length; } }
		public static Touch GetTouch(int index) { return currentTouches[index]; }

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		public static void QueueTouch(Vector2 position, TouchPhase phase, int fingerId = 0)
		{
			Touch touch = new Touch();
			touch.fingerId = fingerId;
			touch.position = position;
			touch.phase = phase;
			pendingTouches.Add(touch);
		}

		// Moves the pointer to position, pressing (down) or releasing the left button.
		public static void QueueMouse(Vector3 position, bool down)
		{
			MouseEvent e = new MouseEvent();
			e.position = position;
			e.down = down;
			pendingMouse.Add(e);
		}

		public static void QueueKey(KeyCode key) { pendingKeys.Add(key); }

		// Called by the frame loop at the start of each frame.
		public static void NextFrame()
		{
			List<Touch> frame = new List<Touch>();
			for (int i = 0; i < pendingTouches.Count; i++)
			{
				Touch touch = pendingTouches[i];
				if (frame.Exists(t => t.fingerId == touch.fingerId)) continue;
				Vector2 last;
				if (touch.phase != TouchPhase.Began && lastTouchPosition.TryGetValue(touch.fingerId, out last))
					touch.deltaPosition = touch.position - last;
				lastTouchPosition[touch.fingerId] = touch.position;
				frame.Add(touch);
				pendingTouches.RemoveAt(i--);
			}
			currentTouches = frame.ToArray();

			mouseDown = mouseUp = false;
			if (pendingMouse.Count > 0)
			{
				MouseEvent e = pendingMouse[0];
				pendingMouse.RemoveAt(0);
				SetMouse(e.position, e.down);
			}
			else if (currentTouches.Length > 0)
				SetMouse(currentTouches[0].position, currentTouches[0].phase != TouchPhase.Ended);

			keysUp = keysDown;
			keysDown = new List<KeyCode>(pendingKeys);
			pendingKeys.Clear();
		}

		// The pointer moves to position, its button pressed or not.
		static void SetMouse(Vector3 position, bool down)
		{
			mousePosition = position;
			mouseDown = down && !mouseHeld;
			mouseUp = !down && mouseHeld;
			mouseHeld = down;
		}

		static void Clear()
		{
			pendingTouches.Clear();
			pendingMouse.Clear();
			pendingKeys.Clear();
			lastTouchPosition.Clear();
			currentTouches = new Touch[0];
			keysDown = new List<KeyCode>();
			keysUp = new List<KeyCode>();
			mouseHeld = mouseDown = mouseUp = false;
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
		}
	}
}
