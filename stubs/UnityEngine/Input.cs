// Stand-in for the engine's Input and KeyCode: keys and the mouse, fed by the example or the tests.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Menu = 319,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	/// <summary>
	/// Read by the game; set between frames with SetMouse, SetMousePosition and PressKey. The
	/// "Down" and "Up" edges last for the next frame only.
	/// </summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly bool[] mouseHeld = new bool[3];
		static readonly bool[] mouseDown = new bool[3];
		static readonly bool[] mouseUp = new bool[3];

		/// <summary>In pixels, from the bottom left of the screen.</summary>
		public static Vector3 mousePosition { get; private set; }

		/// <summary>Any key or mouse button held.</summary>
		public static bool anyKey
		{
			get { return held.Count > 0 || mouseHeld[0] || mouseHeld[1] || mouseHeld[2]; }
		}

		public static bool anyKeyDown
		{
			get { return down.Count > 0 || mouseDown[0] || mouseDown[1] || mouseDown[2]; }
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButton(int button) { return mouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }

		/// <summary>Test hook: the key goes down for the next frame and is let go after it.</summary>
		public static void PressKey(KeyCode key)
		{
			held.Add(key);
			down.Add(key);
			pressed.Add(key);
		}

		public static void SetMousePosition(Vector3 position)
		{
			mousePosition = position;
		}

		/// <summary>Test hook: moves the pointer and holds or lets go of the left button.</summary>
		public static void SetMouse(Vector3 position, bool buttonDown)
		{
			mousePosition = position;
			SetMouseButton(0, buttonDown);
		}

		public static void SetMouseButton(int button, bool buttonDown)
		{
			if (buttonDown && !mouseHeld[button])
				mouseDown[button] = true;
			if (!buttonDown && mouseHeld[button])
				mouseUp[button] = true;
			mouseHeld[button] = buttonDown;
		}

		internal static void EndFrame()
		{
			down.Clear();
			foreach (KeyCode key in pressed)
				held.Remove(key);
			pressed.Clear();
			for (int i = 0; i < 3; i++)
			{
				mouseDown[i] = false;
				mouseUp[i] = false;
			}
		}

		internal static void Reset()
		{
			held.Clear();
			down.Clear();
			pressed.Clear();
			for (int i = 0; i < 3; i++)
			{
				mouseHeld[i] = false;
				mouseDown[i] = false;
				mouseUp[i] = false;
			}
			mousePosition = Vector3.zero;
		}
	}
}
