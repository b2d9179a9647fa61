// Plays the engine's input part for the example and the tests: typed commands become mouse, key
// and focus input, and after each command it prints what changed on screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class Driver
{
	/// <summary>
	/// Receives every line that Command and Report print.
	/// </summary>
	readonly TextWriter output;
	/// <summary>
	/// Each shown text mesh and its plain text as of the last Report, so the next Report prints
	/// only texts that are new, changed or cleared.
	/// </summary>
	Dictionary<tk2dTextMesh, string> shownTexts = new Dictionary<tk2dTextMesh, string>();
	/// <summary>
	/// The MenuSet-tagged objects found at the last Report, compared with the current set to print
	/// which menus opened and which closed.
	/// </summary>
	HashSet<GameObject> shownMenus = new HashSet<GameObject>();
	/// <summary>
	/// The last board printout; a board is printed only when it differs from this.
	/// </summary>
	string shownBoard = string.Empty;
	/// <summary>
	/// Index into AudioSource.playLog up to which sounds were already printed; each Report prints
	/// the entries from here to the end and moves it past them.
	/// </summary>
	int soundsSeen = 0;
	/// <summary>
	/// The same for Engine.Errors: each error is printed once, by the Report that first sees it.
	/// </summary>
	int errorsSeen = 0;

	public bool Quit { get { return Application.isQuitting; } }

	public Driver(TextWriter output)
	{
		this.output = output;
	}

	/// <summary>Builds the scene and runs its first frame.</summary>
	public void Start()
	{
		Scene.Build();
		Engine.Frame();
		Report();
	}

	/// <summary>
	/// Splits on spaces, ignoring runs of them, and dispatches on the first word. A blank line does
	/// nothing and prints nothing. Every other line is echoed and then followed by Report, even an
	/// unknown word. A command missing its argument is echoed and reported but does nothing else.
	/// </summary>
	public void Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		output.WriteLine("> " + line.Trim());
		switch (words[0])
		{
			case "click":
				if (words.Length > 1) Click(words[1]);
				break;
			case "drag":
				// Passes everything after the four letters of "drag", so each remaining
				// space-separated word is one R,C cell.
				Drag(line.Trim().Substring(4));
				break;
			case "key":
				// The key name is matched against the KeyCode names ignoring case, so "escape"
				// works as well as "Escape".
				if (words.Length > 1) Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				break;
			case "focus":
				// Only the exact word "true" gives focus; any other word takes it away.
				if (words.Length > 1) Focus(words[1] == "true");
				break;
			case "wait":
				// Invariant culture, so "0.5" parses the same whatever the machine's locale.
				if (words.Length > 1) Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				output.WriteLine("  unknown command");
				break;
		}
		Report();
	}

	/// <summary>Moves the mouse onto the named button, presses and lets go.</summary>
	public bool Click(string name)
	{
		Clickable target = FindButton(name);
		if (target == null)
		{
			output.WriteLine("  no button " + name + " on screen");
			return false;
		}
		// Buttons are aimed at through the HUD camera, unlike tiles, which Drag maps through the
		// main camera. The mouse hovers for one frame, presses for one and releases for one.
		Vector3 screen = Scene.HudCamera.WorldToScreenPoint(target.collider.bounds.center);
		Input.SetMouse(screen, false);
		Engine.Frame();
		Input.SetMouse(screen, true);
		Engine.Frame();
		Input.SetMouse(screen, false);
		Engine.Frame();
		// A second frame after the release before Click returns and Report reads the screen.
		Engine.Frame();
		return true;
	}

	/// <summary>Presses on the first tile, moves through the others a few frames each and lets go.</summary>
	public void Drag(string cells)
	{
		List<Vector3> points = new List<Vector3>();
		foreach (string cell in cells.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] rc = cell.Split(',');
			// Tiles are found by the name tile_R_C, with row and column trimmed. The first cell
			// with no such tile stops the drag before any input is sent.
			GameObject tile = GameObject.Find("tile_" + rc[0].Trim() + "_" + rc[1].Trim());
			if (tile == null)
			{
				output.WriteLine("  no tile " + cell);
				return;
			}
			points.Add(Scene.MainCamera.WorldToScreenPoint(tile.transform.position));
		}
		// The button stays down from the first point on, and each point is held for three frames.
		// For "drag 0,0 0,1 1,1" that is nine pressed frames, then three more after the release on
		// 1,1.
		for (int i = 0; i < points.Count; i++)
		{
			Input.SetMouse(points[i], true);
			Engine.RunFrames(3);
		}
		Input.SetMouse(points[points.Count - 1], false);
		Engine.RunFrames(3);
	}

	public void Key(KeyCode key)
	{
		Input.PressKey(key);
		Engine.Frame();
	}

	public void Focus(bool focus)
	{
		Engine.SendFocus(focus);
		Engine.Frame();
	}

	public void Wait(float seconds)
	{
		Engine.Run(seconds);
	}

	/// <summary>The newest active button of that name whose collider is on.</summary>
	public static Clickable FindButton(string name)
	{
		Clickable found = null;
		// Each match overwrites found, so the last match in FindObjectsOfType order wins. A button
		// with no collider, or with a disabled one, is skipped.
		foreach (Clickable c in (Clickable[])UnityEngine.Object.FindObjectsOfType(typeof(Clickable)))
		{
			if (c.name == name && c.gameObject.active && c.collider != null && c.collider.enabled)
			{
				found = c;
			}
		}
		return found;
	}

	/// <summary>The text of the first shown text mesh under an object of that name, or null.</summary>
	public static string ShownText(string objectName)
	{
		// The mesh's own object counts as an ancestor, so objectName may name the mesh itself or
		// any parent. The first match in FindObjectsOfType order is returned, with its colour
		// codes removed.
		foreach (tk2dTextMesh mesh in (tk2dTextMesh[])UnityEngine.Object.FindObjectsOfType(typeof(tk2dTextMesh)))
		{
			if (IsShown(mesh.gameObject) && HasAncestorNamed(mesh.transform, objectName))
			{
				return Plain(mesh.text);
			}
		}
		return null;
	}

	public static bool MenuOpen(string menuName)
	{
		// Menus are recognised only by the MenuSet tag that Scene.Menu gives their roots.
		foreach (GameObject menu in GameObject.FindGameObjectsWithTag("MenuSet"))
		{
			if (menu.name == menuName) return true;
		}
		return false;
	}

	static bool HasAncestorNamed(Transform t, string name)
	{
		for (; t != null; t = t.parent)
		{
			if (t.gameObject.name == name) return true;
		}
		return false;
	}

	/// <summary>
	/// False if the object or any ancestor is inactive. Otherwise the object is shown unless it has
	/// a renderer that is disabled, so an object without a renderer counts as shown.
	/// </summary>
	static bool IsShown(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			if (!t.gameObject.active) return false;
		}
		return go.renderer == null || go.renderer.enabled;
	}

	/// <summary>Drops the text meshes' colour codes (^0 to ^9).</summary>
	public static string Plain(string text)
	{
		// A null text becomes empty. Only a caret followed by one digit is removed: "^2Hi^5!"
		// becomes "Hi!".
		return Regex.Replace(text ?? string.Empty, @"\^\d", string.Empty);
	}

	/// <summary>
	/// Names a mesh by its parent, prefixed with the root when the root is further up. A label
	/// under button_Play under MenuSet_MainMenu gives "MenuSet_MainMenu/button_Play", text_health
	/// directly under Player gives "Player", and a mesh at the root gives its own name.
	/// </summary>
	static string PathOf(Transform t)
	{
		Transform root = t;
		while (root.parent != null) root = root.parent;
		string owner = t.parent != null ? t.parent.gameObject.name : t.gameObject.name;
		return root == t || root == t.parent ? owner : root.gameObject.name + "/" + owner;
	}

	/// <summary>Prints the menus opened or closed, texts that appeared or changed, sounds, addresses and the board.</summary>
	public void Report()
	{
		// Menus are compared as objects, so a menu closed and a new copy opened under the same
		// name print as one close and one open.
		HashSet<GameObject> menus = new HashSet<GameObject>(GameObject.FindGameObjectsWithTag("MenuSet"));
		foreach (GameObject m in shownMenus)
		{
			if (!menus.Contains(m) || m == null) output.WriteLine("  menu closed: " + m.name);
		}
		foreach (GameObject m in menus)
		{
			if (!shownMenus.Contains(m)) output.WriteLine("  menu opened: " + m.name);
		}
		shownMenus = menus;

		Dictionary<tk2dTextMesh, string> texts = new Dictionary<tk2dTextMesh, string>();
		foreach (tk2dTextMesh mesh in (tk2dTextMesh[])UnityEngine.Object.FindObjectsOfType(typeof(tk2dTextMesh)))
		{
			// Tile texts are left to the board printout below.
			if (mesh.name.StartsWith("tiletext")) continue;
			string text = Plain(mesh.text);
			if (text.Trim().Length == 0 || !IsShown(mesh.gameObject)) continue;
			texts[mesh] = text;
			string old;
			if (!shownTexts.TryGetValue(mesh, out old) || old != text)
			{
				output.WriteLine("  " + (mesh.name == "FloatingText" ? "floating" : PathOf(mesh.transform)) + ": " + text.Replace("\n", " | "));
			}
		}
		// A mesh from the last report is printed as cleared only if it still exists, is still
		// shown and now holds blank text. A mesh that was hidden instead drops out without a line.
		foreach (tk2dTextMesh mesh in shownTexts.Keys)
		{
			if (mesh != null && !texts.ContainsKey(mesh) && IsShown(mesh.gameObject) && Plain(mesh.text).Trim().Length == 0)
			{
				output.WriteLine("  " + PathOf(mesh.transform) + ": (cleared)");
			}
		}
		shownTexts = texts;

		List<string> sounds = new List<string>();
		for (; soundsSeen < AudioSource.playLog.Count; soundsSeen++)
		{
			string s = AudioSource.playLog[soundsSeen];
			// The typing sound is left out. Scene.Build names its clips sfx_ plus their index, so
			// this matches the clip at the typing sound's index.
			if (s != "sfx_" + MainParentScript.SOUND_TYPING) sounds.Add(s);
		}
		if (sounds.Count > 0) output.WriteLine("  sounds: " + string.Join(", ", sounds));
		for (; errorsSeen < Engine.Errors.Count; errorsSeen++)
		{
			output.WriteLine("  error: " + Engine.Errors[errorsSeen].GetType().Name + ": " + Engine.Errors[errorsSeen].Message);
		}

		string board = BoardText();
		// shownBoard also takes the empty string while the board is hidden, so the board prints
		// again in full when it comes back.
		if (board != shownBoard)
		{
			shownBoard = board;
			if (board.Length > 0) output.Write(board);
		}
		if (Quit) output.WriteLine("  the game has quit");
	}

	/// <summary>The board a row a line, each tile as its sprite's letter and its text, while the board shows.</summary>
	public static string BoardText()
	{
		StringBuilder sb = new StringBuilder();
		// Rows run from 0 until no tile_R_0 exists, and columns until no tile_R_C exists, so the
		// grid size is read from the scene.
		for (int r = 0; ; r++)
		{
			if (GameObject.Find("tile_" + r + "_0") == null) break;
			sb.Append(r == 0 ? "  board:\n" : string.Empty).Append("    ");
			for (int c = 0; ; c++)
			{
				GameObject tile = GameObject.Find("tile_" + r + "_" + c);
				if (tile == null) break;
				tk2dSprite sprite = tile.GetComponent<tk2dSprite>();
				// One hidden tile makes the whole board count as not shown.
				if (!IsShown(tile)) return string.Empty;
				string cell = TileLetter(tk2dBaseSprite.GetSpriteName(sprite.spriteId));
				tk2dTextMesh text = tile.GetComponentInChildren<tk2dTextMesh>();
				if (text != null && Plain(text.text).Trim().Length > 0) cell += Plain(text.text).Replace("\n", "/");
				// Each cell is its letter plus any tile text, with newlines as "/", padded to
				// seven characters. An M tile with "3\n2" prints "M3/2" followed by three spaces.
				sb.Append(cell.PadRight(7));
			}
			sb.Append('\n');
		}
		return sb.ToString();
	}

	static string TileLetter(string spriteName)
	{
		switch (spriteName)
		{
			case "missile_turn1": return "M";
			case "health_turn1": return "H";
			case "radardish_turn1": return "R";
			case "money_turn1": return "$";
			case "heart_turn1": return "m";
			case "spade_turn1": return "h";
			case "club_turn1": return "d";
			case "diamond_turn1": return "c";
			case "O_turn1": return "o";
			case "grenade": return "G";
			// Any other sprite name gives its first letter; a null or empty name gives a dot.
			default: return string.IsNullOrEmpty(spriteName) ? "." : spriteName.Substring(0, 1);
		}
	}
}
