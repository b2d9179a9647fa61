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
	/// Read by the game; set between frames with SetMouse and PressKey. A key's
	/// "Down" edge lasts for the next frame only.
	/// </summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly bool[] mouseHeld = new bool[3];

		/// <summary>In pixels, from the bottom left of the screen.</summary>
		public static Vector3 mousePosition { get; private set; }

		/// <summary>Any key or mouse button held.</summary>
		public static bool anyKey
		{
			get { return held.Count > 0 || mouseHeld[0] || mouseHeld[1] || mouseHeld[2]; }
		}

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButton(int button) { return mouseHeld[button]; }

		/// <summary>Test hook: the key goes down for the next frame and is let go after it.</summary>
		public static void PressKey(KeyCode key)
		{
			held.Add(key);
			down.Add(key);
			pressed.Add(key);
		}

		/// <summary>Test hook: moves the pointer and holds or lets go of the left button.</summary>
		public static void SetMouse(Vector3 position, bool buttonDown)
		{
			mousePosition = position;
			mouseHeld[0] = buttonDown;
		}

		internal static void EndFrame()
		{
			down.Clear();
			foreach (KeyCode key in pressed)
				held.Remove(key);
			pressed.Clear();
		}

		internal static void Reset()
		{
			held.Clear();
			down.Clear();
			pressed.Clear();
			for (int i = 0; i < 3; i++)
				mouseHeld[i] = false;
			mousePosition = Vector3.zero;
		}
	}
}
