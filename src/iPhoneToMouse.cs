using UnityEngine;

/// <summary>
/// The touches of the frame. On a device they are the screen's touches; where there are none, the
/// left mouse button stands in as finger 0 (pressed: Began, held: Moved or Stationary, released:
/// Ended).
/// </summary>
public class iPhoneToMouse
{
	public struct pos
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	// Mouse position of the previous frame and of the current one, for deltaPosition.
	private static int s_iFrame = -1;
	private static Vector2 s_vPrevMouse;
	private static Vector2 s_vMouse;

	public static int touchCount
	{
		get
		{
			if (0 < Input.touchCount)
				return Input.touchCount;
			if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
				return 1;
			return 0;
		}
	}

	public static pos GetTouch(int iIndex)
	{
		pos p = new pos();
		if (0 < Input.touchCount)
		{
			Touch touch = Input.GetTouch(iIndex);
			p.fingerId = touch.fingerId;
			p.position = touch.position;
			p.deltaPosition = touch.deltaPosition;
			p.phase = touch.phase;
			return p;
		}

		// Several scripts read the touch in one frame, so the mouse is sampled once a frame.
		if (s_iFrame != Time.frameCount)
		{
			// A frame left unread counts as no movement.
			s_vPrevMouse = (s_iFrame == Time.frameCount - 1) ? s_vMouse : (Vector2)Input.mousePosition;
			s_iFrame = Time.frameCount;
			s_vMouse = Input.mousePosition;
		}

		p.fingerId = 0;
		p.position = s_vMouse;
		if (Input.GetMouseButtonDown(0))
		{
			p.phase = TouchPhase.Began;
		}
		else
		{
			p.deltaPosition = s_vMouse - s_vPrevMouse;
			if (Input.GetMouseButtonUp(0))
				p.phase = TouchPhase.Ended;
			else if (Vector2.zero == p.deltaPosition)
				p.phase = TouchPhase.Stationary;
			else
				p.phase = TouchPhase.Moved;
		}
		return p;
	}
}
