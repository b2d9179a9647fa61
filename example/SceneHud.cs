// The HUD and its menu prefabs, as the scene's inspector would wire them.
using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// Sets the HUD's colours and curves, then builds every menu as a prefab and hands each one to
	/// its HUD field.
	/// </summary>
	static void BuildHud()
	{
		GameObject go = new GameObject("HUD");
		HUDScript_DR hud = go.AddComponent<HUDScript_DR>();
		hud.buttonTextColorTop = new Color(0.2f, 1.0f, 0.3f);
		hud.buttonTextColorBottom = new Color(0.1f, 0.6f, 0.2f);
		hud.buttonTextcolorInactive = Color.gray;
		hud.color_buttonUp = new Color(0.1f, 0.3f, 0.1f);
		hud.color_buttonDown = new Color(0.2f, 0.6f, 0.2f);
		hud.color_itemNotEquipped_bg = new Color(0.4f, 0.4f, 0.4f);
		hud.color_itemEquipped_bg = new Color(0.2f, 0.8f, 0.2f);
		hud.color_itemLocked_bg = new Color(0.15f, 0.15f, 0.15f);
		// Rises from 0 to 1 at the midpoint and falls back to 0 at the end.
		hud.curve_zeroOneZero = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		// Falls from 1 to 0 by the midpoint and holds 0 for the second half.
		hud.curve_oneZeroPause = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0), new Keyframe(1, 0));
		// Two keys only, from 0 at time 0 to 1 at time 1.
		hud.curve_zeroOneEased = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

		// Menu saves and restores this flag, so it stays on through every builder below until the
		// line after the last one. Every menu, button and level button built here becomes a
		// prefab.
		Engine.MakingPrefabs = true;
		hud.MenuSet_Intro = IntroMenu();
		hud.MenuSet_MainMenu = MainMenu();
		hud.MenuSet_Options = OptionsMenu();
		// SimpleMenu takes names and labels in pairs, one button to a row: here button_DeletePrefs
		// goes on row 0 and button_Back on row 1.
		hud.MenuSet_ResetGame = SimpleMenu<MenuSetScript_DR>("MenuSet_ResetGame", "button_DeletePrefs", "Delete All Data", "button_Back", "Back").gameObject;
		// Six buttons on rows 0 to 5, with Back last at y -0.05.
		hud.MenuSet_About = SimpleMenu<MenuSetScript_DR>("MenuSet_About", "button_Beep_Alex", "Alex", "button_Beep_Thanks", "Thanks",
			"button_Beep_Jordan", "Jordan", "button_Beep_Casey", "Casey", "button_BuyMovie", "Movie", "button_Back", "Back").gameObject;
		// Four buttons on rows 0 to 3; button_Options and button_Quit have the same names as
		// buttons in the main menu.
		hud.MenuSet_Pause = SimpleMenu<MenuSetScript_DR>("MenuSet_Pause", "button_Resume", "Resume", "button_Options", "Options",
			"button_Help", "Help", "button_Quit", "Quit").gameObject;
		// A single button named button_Back but labelled Cancel.
		hud.MenuSet_Destroy = SimpleMenu<MenuSetScript_DR>("MenuSet_Destroy", "button_Back", "Cancel").gameObject;
		hud.MenuSet_LevelSelect = LevelSelectMenu();
		hud.MenuSet_Stats_Manager = BuildStatsManagerMenu();
		hud.MenuSet_LevelEnd = LevelEndMenu();
		hud.MenuSet_Story = StoryMenu();
		hud.MenuSet_Tooltip = TooltipMenu();
		hud.MenuSet_Defense = DefenseMenu();
		hud.MenuSet_RamStore = RamStoreMenu();
		Engine.MakingPrefabs = false;

	}

	/// <summary>
	/// Walks the list two at a time, name then label, and puts the pair at index i on row i/2:
	/// pairs at indexes 0, 2 and 4 land on rows 0, 1 and 2. The builders that call this add their
	/// other children after the buttons.
	/// </summary>
	static T SimpleMenu<T>(string name, params string[] buttons) where T : MenuSetScript_DR
	{
		T menu = Menu<T>(name);
		for (int i = 0; i < buttons.Length; i += 2)
		{
			Button(menu.gameObject, buttons[i], buttons[i + 1], Row(i / 2));
		}
		return menu;
	}

	static GameObject OptionsMenu()
	{
		// Nine buttons, so Music is the first Clickable and Sound the fourth.
		MenuSetScript_DR menu = SimpleMenu<MenuSetScript_DR>("MenuSet_Options", "button_Music", "Music", "button_Music_Up", "Music +",
			"button_Music_Down", "Music -", "button_Sound", "Sound", "button_Sound_Up", "Sound +", "button_Sound_Down", "Sound -",
			"button_ScanLines", "Scan Lines", "button_OpenResetConfirm", "Reset Game", "button_Back", "Back");
		// The volume steps write their setting's label on the Music or Sound button.
		Clickable[] buttons = menu.GetComponentsInChildren<Clickable>();
		// Indexes 0 and 3 rely on GetComponentsInChildren returning the buttons in the order
		// SimpleMenu built them. The prefixes button_Music_ and button_Sound_ match the up and
		// down steps but not the Music and Sound buttons themselves.
		foreach (Clickable c in buttons)
		{
			if (c.name.StartsWith("button_Music_")) c.associatedTextScript = buttons[0].associatedTextScript;
			if (c.name.StartsWith("button_Sound_")) c.associatedTextScript = buttons[3].associatedTextScript;
		}
		return menu.gameObject;
	}

	static GameObject IntroMenu()
	{
		MenuSetScript_Intro_DR menu = Menu<MenuSetScript_Intro_DR>("MenuSet_Intro");
		// The loading text sits on row 0 and is not revealed by the menu's show animation. Start
		// sits on row 2, at y 1.9, leaving row 1 empty.
		menu.text_loading = Text(menu.gameObject, "text_loading", "Loading...", Row(0));
		menu.text_loading.revealTextAtEndOfMenuShowAnim = false;
		Button(menu.gameObject, "button_GoToMain", "Start", Row(2));
		return menu.gameObject;
	}

	static GameObject MainMenu()
	{
		// Nine buttons on rows 0 to 8, reaching down to y -2.0.
		MenuSetScript_MainMenu_DR menu = SimpleMenu<MenuSetScript_MainMenu_DR>("MenuSet_MainMenu", "button_Play", "Play",
			"button_Options", "Options", "button_About", "About", "button_Achievements", "Achievements",
			"button_Leaderboards", "Leaderboards", "button_Quit", "Quit", "button_MoreGames", "More Games",
			"button_Facebook", "Facebook", "button_Twitter", "Twitter");
		// The three buttons the menu script needs are picked out by name after building.
		foreach (Clickable c in menu.GetComponentsInChildren<Clickable>())
		{
			if (c.name == "button_Achievements") menu.button_gamecenter_achievements = c;
			if (c.name == "button_Leaderboards") menu.button_gamecenter_leaderboards = c;
			if (c.name == "button_Quit")
			{
				menu.button_main_menu_quit = c;
				// The Quit label is not revealed at the end of the show animation. Its mesh is
				// emptied and its text is given through SetFullText instead.
				c.associatedTextScript.revealTextAtEndOfMenuShowAnim = false;
				c.associatedTextScript.textMesh.text = string.Empty;
				c.associatedTextScript.SetFullText("Quit");
			}
		}
		return menu.gameObject;
	}

	static GameObject LevelSelectMenu()
	{
		MenuSetScript_LevelSelect_DR menu = Menu<MenuSetScript_LevelSelect_DR>("MenuSet_LevelSelect");
		GameObject root = menu.gameObject;
		// The opponent sprite sits at the top, and the level select globe below it gets its own
		// globe sprite. A marker and an empty container are added for the level buttons.
		menu.opponentSprite = Sprite(root, "opponent", new Vector3(0, 3.5f, 0));
		GameObject globe = Child(root, "globe_levelselect", new Vector3(0, 2.5f, 0));
		menu.globeLevelSelectObj = globe.AddComponent<GlobeLevelSelectScript_DR>();
		menu.globeLevelSelectObj.globeSprite = Sprite(globe, "globe", Vector3.zero);
		menu.marker_firstButton = Child(root, "marker_firstButton", new Vector3(-1.9f, 1.2f, 0));
		menu.buttonContainer = Child(root, "buttonContainer", Vector3.zero);
		menu.textScript_launchCode = Text(root, "text_launchCode", string.Empty, new Vector3(0, -1.2f, 0));
		menu.textScript_launchCode.revealTextAtEndOfMenuShowAnim = false;
		// The difficulty button starts with no label.
		menu.button_difficulty = Button(root, "button_Difficulty", string.Empty, new Vector3(0, -2.2f, 0));
		menu.button_prev = Button(root, "button_Prev", "Prev", new Vector3(-2.4f, -3.0f, 0));
		menu.button_next = Button(root, "button_Next", "Next", new Vector3(2.4f, -3.0f, 0));
		// The Next button carries a lock sprite tagged Special.
		menu.button_next.specialSprite = Sprite(menu.button_next.gameObject, "lock", Vector3.zero);
		menu.button_next.specialSprite.gameObject.tag = "Special";
		Button(root, "button_Back", "Back", new Vector3(0, -3.8f, 0));

		// The level button is a prefab of its own, copied eight times by the menu.
		ClickableLevelSelect_DR level = Button<ClickableLevelSelect_DR>(null, "button_Level", string.Empty, Vector3.zero);
		// Built with a null parent, so this prefab sits at the root rather than under the menu.
		// Its collider is 1.1 by 0.9.
		level.GetComponent<BoxCollider>().size = new Vector3(1.1f, 0.9f, 1);
		// Star, lock and special text are each tagged Special, like the Next button's lock.
		level.starSprite = Sprite(level.gameObject, "star_1", new Vector3(0.4f, 0.3f, 0));
		level.starSprite.gameObject.tag = "Special";
		level.lockSprite = Sprite(level.gameObject, "lock", Vector3.zero);
		level.lockSprite.gameObject.tag = "Special";
		level.specialTextMesh = TextMesh(level.gameObject, "text_special", string.Empty, new Vector3(0, -0.35f, 0));
		level.specialTextMesh.gameObject.tag = "Special";
		// The level label is not revealed by the show animation.
		level.associatedTextScript.revealTextAtEndOfMenuShowAnim = false;
		// Only the prefab is stored; the container starts empty.
		menu.prefab_levelButton = level.gameObject;
		return root;
	}

	static GameObject LevelEndMenu()
	{
		// Texts take rows 0 to 5 and 7 to 9, leaving row 6 empty. The star's description, sprite
		// and sliced background share row 7 (y -1.35). The unlocked item's description, sprite and
		// background share row 9 (y -2.65).
		MenuSetScript_EndLevel_DR menu = Menu<MenuSetScript_EndLevel_DR>("MenuSet_LevelEnd");
		GameObject root = menu.gameObject;
		menu.textScript_complete = Text(root, "text_complete", string.Empty, Row(0));
		menu.textScript_levelName = Text(root, "text_levelName", string.Empty, Row(1));
		menu.textScript_numMissiles = Text(root, "text_numMissiles", string.Empty, Row(2));
		menu.textScript_numTurns = Text(root, "text_numTurns", string.Empty, Row(3));
		menu.textScript_longestChain = Text(root, "text_longestChain", string.Empty, Row(4));
		menu.textScript_ramGained = Text(root, "text_ramGained", string.Empty, Row(5));
		menu.textScript_starDescription = Text(root, "text_starDescription", string.Empty, Row(7));
		menu.sprite_star = Sprite(root, "star_1", Row(7));
		menu.slicedSprite_star = SlicedSprite(root, "star_bg", Row(7));
		menu.textScript_unlockedItem = Text(root, "text_unlockedItem", string.Empty, Row(8));
		menu.textScript_unlockedDescription = Text(root, "text_unlockedDescription", string.Empty, Row(9));
		menu.sprite_unlockedItem = Sprite(root, "unlocked_item", Row(9));
		menu.slicedSprite_unlockedItem = SlicedSprite(root, "unlocked_bg", Row(9));
		// Exit, Replay and Next sit side by side at y -3.8, 2.4 apart.
		menu.button_exit = Button(root, "button_Exit", "Exit", new Vector3(-2.4f, -3.8f, 0));
		menu.button_replayLevel = Button(root, "button_ReplayLevel", "Replay", new Vector3(0, -3.8f, 0));
		menu.button_nextLevel = Button(root, "button_Next", "Next", new Vector3(2.4f, -3.8f, 0));
		return root;
	}

	/// <summary>
	/// Like Sprite, but makes a sliced sprite on a child named sliced_ plus the sprite name.
	/// </summary>
	static tk2dSlicedSprite SlicedSprite(GameObject parent, string spriteName, Vector3 localPos)
	{
		GameObject go = Child(parent, "sliced_" + spriteName, localPos);
		go.AddComponent<Renderer>();
		tk2dSlicedSprite sprite = go.AddComponent<tk2dSlicedSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName(spriteName);
		return sprite;
	}

	static GameObject StoryMenu()
	{
		// Continue is the button named button_Back. The story text sits at the menu's centre,
		// outside the rows, and is not revealed by the show animation.
		MenuSetScript_Story_DR menu = SimpleMenu<MenuSetScript_Story_DR>("MenuSet_Story", "button_Back", "Continue", "button_Skip", "Skip");
		menu.textScript_story = Text(menu.gameObject, "text_story", string.Empty, new Vector3(0, 0, 0));
		menu.textScript_story.revealTextAtEndOfMenuShowAnim = false;
		return menu.gameObject;
	}

	static GameObject TooltipMenu()
	{
		// Fifteen panels are made by Panel under toolTipContainer, each stored in its own menu
		// field.
		MenuSetScript_Tooltip_DR menu = Menu<MenuSetScript_Tooltip_DR>("MenuSet_Tooltip");
		GameObject root = menu.gameObject;
		menu.toolTipContainer = Child(root, "toolTipContainer", Vector3.zero);
		menu.instructionsObj_howToPlayCards = Panel(menu.toolTipContainer, "instructions_howToPlayCards", "How to play cards");
		menu.instructionsObj_howToPlayCards_tactics = Panel(menu.toolTipContainer, "instructions_howToPlayCards_tactics", "Cards and tactics");
		menu.instructionsObj_howToDrag = Panel(menu.toolTipContainer, "instructions_howToDrag", "How to drag");
		menu.instructionsObj_tile_function_health = Panel(menu.toolTipContainer, "instructions_tile_function_health", "Health tiles");
		menu.instructionsObj_missiles = Panel(menu.toolTipContainer, "instructions_missiles", "Missiles");
		menu.instructionsObj_tile_function_money = Panel(menu.toolTipContainer, "instructions_tile_function_money", "Money tiles");
		menu.instructionsObj_tile_function_radar = Panel(menu.toolTipContainer, "instructions_tile_function_radar", "Radar tiles");
		menu.instructionsObj_enemyTilesA = Panel(menu.toolTipContainer, "instructions_enemyTilesA", "Enemy tiles");
		menu.instructionsObj_enemyTilesB = Panel(menu.toolTipContainer, "instructions_enemyTilesB", "Enemy tiles count down");
		menu.instructionsObj_enemyTiles_damaged = Panel(menu.toolTipContainer, "instructions_enemyTiles_damaged", "Damaged enemy tiles");
		menu.instructionsObj_skillsA = Panel(menu.toolTipContainer, "instructions_skillsA", "Tactics");
		menu.instructionsObj_enemyTiles_health = Panel(menu.toolTipContainer, "instructions_enemyTiles_health", "Enemy health tiles");
		menu.instructionsObj_enemyTiles_money = Panel(menu.toolTipContainer, "instructions_enemyTiles_money", "Enemy money tiles");
		menu.instructionsObj_enemyTiles_radar = Panel(menu.toolTipContainer, "instructions_enemyTiles_radar", "Enemy radar tiles");
		menu.instructionsObj_skills_replay = Panel(menu.toolTipContainer, "instructions_skills_replay", "Replay for tactics");
		menu.button_prev = Button(root, "button_Prev", "Prev", new Vector3(-2.4f, -3.0f, 0));
		menu.button_next = Button(root, "button_Next", "Next", new Vector3(2.4f, -3.0f, 0));
		// The tooltip types only its panel and its accept button; the arrows keep their labels.
		menu.button_prev.associatedTextScript.revealTextAtEndOfMenuShowAnim = false;
		menu.button_next.associatedTextScript.revealTextAtEndOfMenuShowAnim = false;
		// The accept button is named button_Back and labelled OK.
		menu.acceptButton = Button(root, "button_Back", "OK", new Vector3(0, -3.8f, 0));
		return root;
	}

	/// <summary>A tip panel: its title, shown when the panel is moved on screen.</summary>
	static GameObject Panel(GameObject parent, string name, string title)
	{
		// y -999 is far outside a view only 5.12 units from centre to edge.
		GameObject panel = Child(parent, name, new Vector3(0, -999, 0));
		// The title sits 1.5 above the panel's origin, in a child named text_tip.
		Text(panel, "text_tip", title, new Vector3(0, 1.5f, 0));
		return panel;
	}

	static GameObject DefenseMenu()
	{
		MenuSetScript_Upgrades_DR menu = Menu<MenuSetScript_Upgrades_DR>("MenuSet_Defense");
		GameObject root = menu.gameObject;
		menu.windowTextMesh = TextMesh(root, "text_window", string.Empty, Row(0));
		// Exactly three option buttons, at x -2, 0 and 2 and y 1.5. Each has a 1.5 square
		// collider, the MenuOption tag and an item sprite.
		menu.menuOptionObjs = new MenuOptionScript_DR[3];
		for (int i = 0; i < 3; i++)
		{
			MenuOptionScript_DR option = Button<MenuOptionScript_DR>(root, "option_" + i, string.Empty, new Vector3(-2.0f + i * 2.0f, 1.5f, 0));
			option.tag = "MenuOption";
			option.GetComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1);
			Sprite(option.gameObject, "item", Vector3.zero);
			menu.menuOptionObjs[i] = option;
		}
		// The accept button is labelled Use and sits at y -1.0, below the options.
		menu.acceptButton = Button(root, "button_AcceptUpgrade", "Use", new Vector3(0, -1.0f, 0));
		return root;
	}

	static GameObject RamStoreMenu()
	{
		// Back takes row 0. text_ram goes on row 2, at y 1.9, and is not revealed by the show
		// animation.
		MenuSetScript_RamStore_DR menu = SimpleMenu<MenuSetScript_RamStore_DR>("MenuSet_RamStore", "button_Back", "Back");
		menu.text_ram = Text(menu.gameObject, "text_ram", string.Empty, Row(2));
		menu.text_ram.revealTextAtEndOfMenuShowAnim = false;
		return menu.gameObject;
	}
}
