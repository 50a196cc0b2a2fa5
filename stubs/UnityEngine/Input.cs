// Stand-in for the Unity engine: input. Keys, mouse and the GUI's event come from what the player
// queued through PlayerInput and hold for the one frame that delivers them.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, Space = 32, Plus = 43, Minus = 45,
		A = 97, D = 100, E = 101, Q = 113, S = 115, W = 119,
		KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, PageUp = 280,
	}

	public sealed class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Runtime.keys.Contains(key); }
		// A key is held only in the frame that delivers it.
		public static bool GetKey(KeyCode key) { return Runtime.keys.Contains(key); }

		public static bool GetMouseButtonDown(int button) { return button == 0 && Runtime.mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && Runtime.mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Runtime.mouseUp; }
		public static Vector3 mousePosition { get { return Runtime.mousePosition; } }

		// The axes of the project's input settings, from keys pressed in this frame.
		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "Horizontal": return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
				case "Vertical": return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
				case "Rotation": return Axis(KeyCode.E, KeyCode.None) - Axis(KeyCode.Q, KeyCode.None);
				default: return 0f;
			}
		}

		static float Axis(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1f : 0f; }
	}

	public enum EventType { KeyDown = 4, Repaint = 7 }

	// One GUI pass a frame: during a frame that delivers a key, Event.current is that KeyDown event.
	public sealed class Event
	{
		public EventType type = EventType.Repaint;
		public KeyCode keyCode;

		public static Event current { get { return Runtime.currentEvent; } }
		public bool isKey { get { return type == EventType.KeyDown; } }
	}
}
