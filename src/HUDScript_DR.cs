/*
 * Drives the game's menus and HUD. It spawns menu prefabs by numeric menu code, routes clicked
 * buttons by name to the next menu or game action (falling back to the parent class), and runs
 * each level from story scenes through battle start to the end-of-level reward screen. The main
 * shared state is currentMenu (the active menu code read by the Is...Active accessors),
 * currentLevelNum and currentEnemyNum, several window flags that coroutines poll each frame, and a
 * per-level integer status stored in P31Prefs under "level" plus the level number. StartNewGame
 * and LevelFinished wait while storyInProgress is true, and ComputeUpgrades and
 * ComputeDestroyWindow wait until a button or KillAllMenuSets clears their flags. Pausing goes
 * through SetGamePaused, whose one-second pauseCounter, counted down in LateUpdate, blocks further
 * pause toggles from Escape, the pause buttons or application focus changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HUDScript_DR : HUDParentScript_DR {	
	//Multiple Prefab Objects
	public GameObject MenuSet_About;
	public GameObject MenuSet_Debug;
	public GameObject MenuSet_Defense;
	public GameObject MenuSet_Destroy;
	public GameObject MenuSet_Intro;
	public GameObject MenuSet_LevelEnd;
	public GameObject MenuSet_LevelSelect;
	public GameObject MenuSet_MainMenu;
	public GameObject MenuSet_Options;
	public GameObject MenuSet_Pause;
	public GameObject MenuSet_RamStore;
	public GameObject MenuSet_ResetGame;
	public GameObject MenuSet_Stats_Manager;
	public GameObject MenuSet_Story;
	public GameObject MenuSet_Tooltip;
	
	/// <summary>
	/// Story scene number for the story menu; 0 means none, and ShowCurrentStoryElement returns
	/// early on 0 or less.
	/// </summary>
	int currentStoryNum = 0;
	/// <summary>
	/// Enemy index from 0 to 6 derived from the level: level 1 is 0, each later block of eight
	/// levels is one enemy (2–9 → 1, … 34–41 → 5), and 42 or above is 6.
	/// </summary>
	int currentEnemyNum = 0;
	
	/// <summary>
	/// Level being played or last played; story, enemy, banner and reward lookups all read it.
	/// </summary>
	int currentLevelNum = 1;
	/// <summary>
	/// Level picked on level select or the level-end screen; it starts when button_Next on the
	/// stats manager finally calls StartNewGame.
	/// </summary>
	int nextLevelToStart = 1;
	
	/// <summary>
	/// Code of the menu on screen, matching the cases in LoadMenu (2 main menu, 3 level select, 8
	/// pause, 10 stats manager, 11 level end and so on); 0 means no menu, which IsAnyMenuActive
	/// tests.
	/// </summary>
	int currentMenu = 1;
	/// <summary>
	/// Read here only by IsOnEndScreen; StartNewGame resets it to 0.
	/// </summary>
	int nextMenu = 0;
	int helpMenu = 1;
	/// <summary>
	/// Set alongside currentMenu when pausing or ending a level, and reset to 0 when a game starts.
	/// </summary>
	int currentButtonSet = 0;
	int displayMsg = 0;
	
	/// <summary>
	/// Number of characters ComputeKnownLaunchCode appended, from 0 to 10.
	/// </summary>
	public int launchCodeSize = 0;
	
	/// <summary>
	/// True while the upgrade window opened by ComputeUpgrades is up; that coroutine polls it each
	/// frame, and button_AcceptUpgrade or KillAllMenuSets clears it.
	/// </summary>
	bool instantUseWindowActive = false;
	
	bool isHelpMenuActive = false;
	
	//Colors
	public Color buttonTextColorTop = Color.white;		//Top text in CRT font
	public Color buttonTextColorBottom = Color.white;	//Bottom text in CRT font
	
	public Color buttonTextcolorInactive = Color.gray;

	public Color color_buttonUp = Color.white;
	public Color color_buttonDown = Color.white;

	public Color color_itemNotEquipped_bg = Color.white;
	public Color color_itemEquipped_bg = Color.white;
	public Color color_itemLocked_bg = Color.white;

	Color button_text_color = new Color(0.95f, 0.15f, 0.15f, 1.00f);
	Color button_shadow_color = new Color (0.85f, 0.85f, 0.15f, 1.00f);
	
	//Idle animations
	public AnimationCurve curve_zeroOneZero = new AnimationCurve();
	public AnimationCurve curve_oneZeroPause = new AnimationCurve();
	public AnimationCurve curve_zeroOneEased = new AnimationCurve();
	/// <summary>
	/// Set by the two destroy triggers; ComputeDestroyWindow keeps the destroy menu counted as open
	/// until CloseDestroyWindow or KillAllMenuSets clears both flags.
	/// </summary>
	[HideInInspector] public bool destroy3x3WindowActive = false;
	[HideInInspector] public bool destroyRowWindowActive = false;
	
	/// <summary>
	/// Seconds left before another pause or resume is accepted; SetGamePaused sets it to 1 and
	/// LateUpdate counts it down.
	/// </summary>
	float pauseCounter = 0;
	/// <summary>
	/// Frame number of the last LateUpdate, so the curve timers advance only once per frame.
	/// </summary>
	int lastFrameNum = -1;
	/// <summary>
	/// Phase of a looping one-second cycle, kept between 0 and 1 for sampling the idle animation
	/// curves.
	/// </summary>
	[HideInInspector] public float oneSecondCurveTimer = 0.0f;
	/// <summary>
	/// Two-second cycle phase: it gains half of each frame's delta, so it wraps every two seconds.
	/// </summary>
	[HideInInspector] public float twoSecondCurveTimer = 0.0f;
	/// <summary>
	/// Half-second cycle phase; each wrap also advances the board's pulsing skill highlight.
	/// </summary>
	[HideInInspector] public float halfSecondCurveTimer = 0.0f;
	
	/// <summary>
	/// Set when LoadStarterObjects begins so Start does not launch it a second time.
	/// </summary>
	bool loadStarted = false;
	bool doneLoading = false;
	int screenshotNum = 0;
	int numCheatTouches = 0;
	/// <summary>
	/// True when width divided by height lies between 0.74 and 0.76, for example 768/1024 = 0.75;
	/// set once in Start.
	/// </summary>
	bool is3x4Ratio = false;
	
	//Settings variables
	bool scanlinesOn = true;
	
	/// <summary>
	/// Stats manager menu registered through SetStatsManagerMenu; the Cancel, Equip, Upgrade and
	/// ConfirmUpgrade buttons call into it.
	/// </summary>
	[HideInInspector] public MenuSetScript_Stats_Manager_DR statsManagerMenu = null;
	/// <summary>
	/// The mod and skill flags choose which list the stats manager shows; ManageTactics, ManageMods
	/// and StopManagingTacticsAndMods set them as a pair, so at most one is true.
	/// </summary>
	[HideInInspector] public bool isModHighlighted = false;
	[HideInInspector] public bool isSkillHighlighted = false;
	/// <summary>
	/// True from the moment a story scene is chosen until CloseStoryWindow; StartNewGame and
	/// LevelFinished wait on it, and the focus-loss pause is skipped while it is set.
	/// </summary>
	[HideInInspector] public bool storyInProgress = false;
	[HideInInspector] public bool menuIsLoading = false;
	
	/// <summary>
	/// Text built by ComputeKnownLaunchCode: a heading followed by one character for each
	/// qualifying beaten level.
	/// </summary>
	public string knownLaunchCodeChars = "";		
	
	bool iapLoaded = false;
	bool endScreenClicked = false;
	/// <summary>
	/// True when this win came on a level whose stored status was below 3, which LevelFinished
	/// treats as a first win.
	/// </summary>
	[HideInInspector] public bool firstTimeBeatingLevel = false;
	/// <summary>
	/// Outcome of the last finished level; GetRamAmountGainedForCurrentLevel divides the reward by
	/// 5 when it is false.
	/// </summary>
	[HideInInspector] public bool levelWon = false;
	/// <summary>
	/// Award code written by LevelFinished: 0 on a loss, and 4 to 7 on a win, with higher codes
	/// needing better health.
	/// </summary>
	[HideInInspector] public int lastLevelAwardType = 0;
	
	/// <summary>
	/// Cached object named SCAN_LINES, looked up by InitScanLines and ToggleScanLines.
	/// </summary>
	GameObject scanLineContainer = null;
	
	//Accessors
	public int GetCurrentStoryNum() { return currentStoryNum; }
	/// <summary>
	/// These accessors compare currentMenu with the menu codes used in LoadMenu.
	/// </summary>
	public bool IsStatScreenActive() { return currentMenu == 10; }
	public bool IsAnyMenuActive() { return currentMenu > 0; }
	public bool IsPauseMenuActive() { return currentMenu == 8; }
	public bool IsUpgradeMenuActive() { return currentMenu == 17; }
	/// <summary>
	/// Also true while nextMenu is 11.
	/// </summary>
	public bool IsOnEndScreen() { return currentMenu == 11 || nextMenu == 11; }
	/// <summary>
	/// Game state 7 is the state SetGamePaused(false) passes through on its way to running.
	/// </summary>
	public bool IsMenuResuming() { return BaseObjectScript.theMainScript.gameState == 7; }
	public bool IsMenuInTransition() { return currentMenu == 14 || currentMenu == 15 || currentMenu == 16; }
	/// <summary>
	/// True for levels 9, 17, 25, 33 and 41, which close each eight-level enemy block, and for 42;
	/// the level-end Next button uses it to decide whether to return to level select.
	/// </summary>
	public bool IsFinalLevelForEnemy() {
		bool result = false;
		switch (currentLevelNum) {
			case 41: case 42: 
			case 9: case 17: case 25: case 33:
				result = true;
				break;
		}
		return result;
	}
	/// <summary>
	/// Each of these returns a constant false, so SetGamePaused always takes its non-ending branch.
	/// </summary>
	public bool IsIAPEnabled() { return false; }
	public bool IsDebugMode() {	return false; }
	public bool IsMobileDeviceActive() { return false; }
	public bool Is3x4Ratio() { return is3x4Ratio; }
	public bool IsGameEnding() { return false; }
	public int GetCurrentEnemyNum() {	return currentEnemyNum; }
	public int GetCurrentLevelNum() { return currentLevelNum; }

	/// <summary>
	/// An enemy counts as unlocked once the first level of its block has a stored status of at
	/// least 1.
	/// </summary>
	public bool IsEnemyUnlocked(int enemyNum) {
		//First level checks
		int levelToCheck = 2 + (Mathf.Clamp((enemyNum-1),0,999)*8);
		if(P31Prefs.getInt("level"+levelToCheck) >= 1) return true;
		return false;
	}
	
	/// <summary>
	/// Stored level status: 0 locks the level (button_Level needs above 0), 1 marks the active
	/// level Start looks for, level 1 is seeded with 2, and 3 or more counts as beaten.
	/// </summary>
	public int GetLevelStatus(int levelNum) {
		return P31Prefs.getInt("level"+levelNum);
	}
	
	//Compute knownLaunchCode
	public void ComputeKnownLaunchCode() {
		// Each of the ten checked levels (every fourth level from 5 to 41) adds one character once
		// its status reaches 3; beating level 42 only changes the heading. For example, with only
		// levels 5 and 9 beaten the code gets two characters and launchCodeSize is 2.
		string result = "^2Launch Code:\n^4";
		if (GetLevelStatus(42) >= 3) { result = "^2Code Deactivated:\n^4"; }
		launchCodeSize = 0;
		if (GetLevelStatus(5) >= 3) { result += "B"; launchCodeSize++; }
		if (GetLevelStatus(9) >= 3) { result += "R"; launchCodeSize++; }
		if (GetLevelStatus(13) >= 3) { result += "J"; launchCodeSize++; }
		if (GetLevelStatus(17) >= 3) { result += "3"; launchCodeSize++; }
		if (GetLevelStatus(21) >= 3) { result += "2"; launchCodeSize++; }
		if (GetLevelStatus(25) >= 3) { result += "N"; launchCodeSize++; }
		if (GetLevelStatus(29) >= 3) { result += "0"; launchCodeSize++; }
		if (GetLevelStatus(33) >= 3) { result += "J"; launchCodeSize++; }
		if (GetLevelStatus(37) >= 3) { result += "L"; launchCodeSize++; }
		if (GetLevelStatus(41) >= 3) { result += "L"; launchCodeSize++; }
		knownLaunchCodeChars = result;
	}
	
	void OnApplicationQuit() {
		//No OnApplicationQuit() functionality implemented
	}
	
	/// <summary>
	/// Losing focus is handled as a pause and regaining it as a resume, using the same handler as
	/// OnApplicationPause.
	/// </summary>
	void OnApplicationFocus( bool focus ) { DoApplicationPauseAndFocus(!focus); }
	
	void OnApplicationPause( bool pause ) { DoApplicationPauseAndFocus(pause); }
	
	/// <summary>
	/// On either event, a running, unlocked level with no story, no tooltip and no recent pause is
	/// switched to the pause menu; after that, music is paused on pause and restored on resume.
	/// </summary>
	void DoApplicationPauseAndFocus(bool pause) {
		// Nothing happens before the main script exists.
		if(BaseObjectScript.theMainScript != null) {
			// The tooltip is found by name, which works because LoadMenu renames spawned menus to
			// their prefab name.
			GameObject tipMenu = GameObject.Find("MenuSet_Tooltip");
			//No tooltip active && main game and not pausing
			if(!BaseObjectScript.thePlayerScript.IsLevelOver()
			   && !BaseObjectScript.theBoardScript.GetTilesLocked()
			   && BaseObjectScript.theMainScript.gameState == (int)MainScript_DR.LOOP.RUNNING
			   && !storyInProgress
			   && tipMenu == null && pauseCounter <= 0) {
				//Show pause
				KillAllMenuSets();
				// Once this runs the state is no longer running, so a focus/pause event pair shows
				// the pause menu only once.
				StartCoroutine(LoadMenu(8,0.1f));
				BaseObjectScript.theBoardScript.FadeTilesOut(0.0f, 0, true, true);
				SetGamePaused(true);
			}
			
			if(pause) {
				if (BaseObjectScript.theMainScript.GetMusicEnabled()) {
					BaseObjectScript.theMainScript.PauseAllMusic();
				}
			} else {
				// Setting music enabled to its own current value resumes music that was paused.
				BaseObjectScript.theMainScript.SetMusicEnabled (BaseObjectScript.theMainScript.GetMusicEnabled());//resumes pausedmusic
			}
		}
	}
	
	/// <summary>
	/// A null menu ends the coroutine at once.
	/// </summary>
	public IEnumerator RevealStatsMenu(MenuSetScript_DR menu) {
		//To mask loading-in lag for stats screen
		if(menu != null) {
			yield return new WaitForSeconds(0.3f);
			menu.animation.Play("menu_show_left");
		}
	}
	
	public void SetStatsManagerMenu(MenuSetScript_Stats_Manager_DR menuSet_statsManager) {
		statsManagerMenu = menuSet_statsManager;
	}
	
	public bool IsAModHighlighted() {
		return isModHighlighted;
	}
	
	public bool IsASkillHighlighted() {
		return isSkillHighlighted;
	}
	
	/// <summary>
	/// Waits, then spawns tooltip menu 13 without fading tiles and configures it; the board's pause
	/// button is hidden only if the tooltip actually appeared.
	/// </summary>
	public IEnumerator ShowTooltip(int tipType, bool showNavigationbuttons) {
		yield return new WaitForSeconds(0.35f); //Pause to allow tile transition to read

		// A request with navigation buttons (the help button) always continues; otherwise the tip
		// is skipped once the level is over or while the pause menu is up.
		if (showNavigationbuttons
			|| (!BaseObjectScript.thePlayerScript.IsLevelOver()
			&& !BaseObjectScript.theHudScript.IsPauseMenuActive())
		) {
			// Waiting for LoadMenu makes sure the tooltip exists before the lookup below.
			yield return StartCoroutine(
				LoadMenu(13, 0.0f, false, "")
				);
			
			GameObject menuObj = GameObject.Find("MenuSet_Tooltip");
			// LoadMenu 13 spawns nothing once the level is over, so the lookup can come back null.
			if (menuObj != null) {
				BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(false);
				
				MenuSetScript_Tooltip_DR tipMenu = menuObj.GetComponent<MenuSetScript_Tooltip_DR>();
				tipMenu.SetWindowType(tipType);
				tipMenu.SetNavigationButtonsVisible(showNavigationbuttons);
			}
		}
	}
	
	/// <summary>
	/// Picks the story scene that comes before a level, marks a story in progress and shows it;
	/// levels not listed leave currentStoryNum at 0 and storyInProgress untouched, so StartNewGame
	/// does not wait.
	/// </summary>
	void SetupStoryElementForStartOfLevel() {
		currentStoryNum = 0;
		switch (currentLevelNum) {
			case 1: 
				storyInProgress = true;
				// Level 1 also reveals the player before its opening scene.
				BaseObjectScript.thePlayerScript.Reveal();
				currentStoryNum = 1;
				break;
			case 2:			
				storyInProgress = true;
				currentStoryNum = 3;
				break;
			case 5: 
				storyInProgress = true;
				currentStoryNum = 4;
				break;
			case 6:
				storyInProgress = true;
				currentStoryNum = 5;
				break;
			case 9: 
				storyInProgress = true;
				currentStoryNum = 6;
				break;
			case 13:			
				storyInProgress = true;
				currentStoryNum = 8;
				break;
			case 27:			
				storyInProgress = true;
				currentStoryNum = 14;
				break;
			case 35:			
				storyInProgress = true;
				currentStoryNum = 17;
				break;
			case 40:			
				storyInProgress = true;
				currentStoryNum = 18;
				break;
			case 42:			
				storyInProgress = true;
				currentStoryNum = 21;
				break;
			default:
				currentStoryNum = 0;
				break;
		}
		// Called for every level; it returns at once when no scene was chosen.
		ShowCurrentStoryElement(true);
	}
	
	/// <summary>
	/// Same pattern as the start-of-level mapping, but for scenes after a win; LevelFinished calls
	/// it only on victory.
	/// </summary>
	void SetupStoryElementForEndOfLevel() {
		currentStoryNum = 0;
		switch (currentLevelNum) {
			case 1:
				storyInProgress = true;
				currentStoryNum = 2;
				break;
			case 9:			
				storyInProgress = true;
				currentStoryNum = 7;
				break;
			case 13:			
				storyInProgress = true;
				currentStoryNum = 9;
				break;
			case 17:			
				storyInProgress = true;
				currentStoryNum = 10;
				break;
			case 18:			
				storyInProgress = true;
				currentStoryNum = 11;
				break;
			case 21:			
				storyInProgress = true;
				currentStoryNum = 12;
				break;
			case 25:
				storyInProgress = true;
				currentStoryNum = 13;
				break;
			case 29:			
				storyInProgress = true;
				currentStoryNum = 15;
				break;
			case 33:			
				storyInProgress = true;
				currentStoryNum = 16;
				break;
			case 37:			
				storyInProgress = true;
				currentStoryNum = 19;
				break;
			case 41:
				storyInProgress = true;
				currentStoryNum = 20;
				break;
			case 42:			
				storyInProgress = true;
				currentStoryNum = 22;
				break;
		}
		ShowCurrentStoryElement(false);
	}
	
	/// <summary>
	/// resetPlayer is true for start-of-level scenes, so both combatants are reset first;
	/// end-of-level scenes keep the finished board.
	/// </summary>
	public void ShowCurrentStoryElement(bool resetPlayer)	{
		if(currentStoryNum <= 0) {
			return;
		}
		if(resetPlayer) {
			BaseObjectScript.thePlayerScript.ResetObject();
			BaseObjectScript.theOpponentScript.ResetObject();
		}
		BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(false);
		BaseObjectScript.theObjectsControllerScript.theGlobeObj.ResetGlobeColor();
		// Story menu 12 opens after 0.65 seconds, with tiles faded out.
		StartCoroutine(LoadMenu(12, 0.65f, true, ""));
	}
	
	/// <summary>
	/// Short form that fades tiles and uses no animation override.
	/// </summary>
	IEnumerator LoadMenu(int menuNum, float delay) {
		yield return StartCoroutine(LoadMenu(menuNum, delay, true, System.String.Empty));
	}
	
	/// <summary>
	/// After the delay it records menuNum as current, stops typing sounds, picks the prefab for the
	/// code and spawns it in front of the HUD camera. Callers start it as a coroutine, so
	/// currentMenu changes only after the delay.
	/// </summary>
	IEnumerator LoadMenu(int menuNum, float delay, bool fadeTiles, string animOverrideString)	{
		yield return new WaitForSeconds(delay);
		GameObject prefabToSpawn = null;
		GameObject newObj = null;
		// Set before spawning, so the accessors report the new code even when nothing ends up
		// spawned.
		currentMenu = menuNum;
		if (fadeTiles) {
			BaseObjectScript.theBoardScript.FadeTilesOut(0.0f, 0, true, true);
		}
		
		//Fix for typing sounds playing on incompatible, fast-closing menus:
		BaseObjectScript.theMainScript.StopAllTypingSounds();
		
		switch (menuNum) {
			case 1: prefabToSpawn = MenuSet_Intro; BaseObjectScript.theMainScript.GoToState(0); break;
			case 2: prefabToSpawn = MenuSet_MainMenu; BaseObjectScript.theMainScript.GoToState(0); break;
			case 11: prefabToSpawn = MenuSet_LevelEnd; break;
			case 8: prefabToSpawn = MenuSet_Pause; break;
			case 6: prefabToSpawn = MenuSet_About; break;
				
			// Destroy windows (18 for 3x3, 19 for row) reset currentMenu to 0 when shown, so
			// IsAnyMenuActive stays false; on a finished level nothing spawns and the code 18 or
			// 19 remains.
			case 18: case 19: // Show only if player turn
			  if(!BaseObjectScript.thePlayerScript.IsLevelOver()) {
					prefabToSpawn = MenuSet_Destroy;
					currentMenu = 0;
				}
				break;
				
			case 3: prefabToSpawn = MenuSet_LevelSelect; break;
			case 5: prefabToSpawn = MenuSet_Options; break;
			case 20: prefabToSpawn = MenuSet_RamStore; break;
			case 21: prefabToSpawn = MenuSet_ResetGame; break;
			case 10: prefabToSpawn = MenuSet_Stats_Manager; break;
			case 12: prefabToSpawn = MenuSet_Story; break;
			case 17: prefabToSpawn = MenuSet_Defense; break;
				
			case 13: // Show tooltip only if player turn
			  if(!BaseObjectScript.thePlayerScript.IsLevelOver()) {
					prefabToSpawn = MenuSet_Tooltip;
				}
				break;
				
			// Unknown codes spawn the main menu prefab with a warning, while currentMenu keeps the
			// unknown code.
			default: prefabToSpawn = MenuSet_MainMenu; Debug.LogWarning("LoadMenu() menuNum was not handled correctly, default hit"); break;
		}
		
		if (prefabToSpawn != null) {
			newObj = Instantiate(prefabToSpawn) as GameObject;
			// Instantiate adds a "(Clone)" suffix to the name; restoring the prefab name lets
			// GameObject.Find and the menuName switch in ComputeClickableActivation match the
			// menu.
			newObj.name = prefabToSpawn.name;
			//Offset for hud cam differnet clip planes to pull things in front of the HUD when needed
			newObj.transform.position = new Vector3(0.0f, 0.0f, BaseObjectScript.theCameraScript.cam_hudObj.transform.position.z+3);
			
			// Plays the named animation on the new menu, as the stats-manager back button does to
			// choose a slide direction.
			if(animOverrideString != System.String.Empty && newObj.animation != null) {
				newObj.animation.Play(animOverrideString);
			}
		} else {
			Debug.LogWarning("LoadMenu() menuNum showed nothing. case: " + menuNum);
		}
	}
	
	public void LoadDebugMenu() {
	}
	
	/// <summary>
	/// Besides choosing the stats manager's list, these flags decide where button_Prev and
	/// button_Next on that menu lead.
	/// </summary>
	public void ManageTactics() {
		isSkillHighlighted = true;
		isModHighlighted = false;
	}
	
	public void ManageMods() {
		isSkillHighlighted = false;
		isModHighlighted = true;
	}
	
	public void StopManagingTacticsAndMods() {
		isSkillHighlighted = false;
		isModHighlighted = false;
	}
	
	/// <summary>
	/// Opens destroy menu 18 at once without fading tiles and starts ComputeDestroyWindow to track
	/// it.
	/// </summary>
	public void TriggerDestroy3x3Window() {
		destroy3x3WindowActive = true;
		BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(false);
		StartCoroutine(LoadMenu(18, 0f, false, System.String.Empty));
		// Started by name on the HUD script held in BaseObjectScript.theHudScript.
		BaseObjectScript.theHudScript.StartCoroutine("ComputeDestroyWindow");
	}
	
	public void TriggerDestroyRowWindow() {
		destroyRowWindowActive = true;
		BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(false);
		StartCoroutine(LoadMenu(19, 0f, false, System.String.Empty));
		BaseObjectScript.theHudScript.StartCoroutine("ComputeDestroyWindow");
	}

	/// <summary>
	/// During a running level with full radar XP, opens the instant-use upgrade window, sends the
	/// activation effect toward the starting-skill marker, waits for the window to close, then
	/// clears the menu code and fades tiles back in.
	/// </summary>
	public IEnumerator ComputeUpgrades() {
		if(!BaseObjectScript.thePlayerScript.IsLevelOver()) {
			if(BaseObjectScript.thePlayerScript.IsRadarXpFull()) {
				// The two 0.1 second waits stage the sequence: hide the skills, then start a 0.4
				// second tile fade, then spawn menu 17.
				BaseObjectScript.theBoardScript.HideSkillContainer();
				yield return new WaitForSeconds(0.1f);
				
				instantUseWindowActive = true;
				BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(false);
				BaseObjectScript.theBoardScript.FadeTilesOut(0.4f, 0, true, false);
				yield return new WaitForSeconds(0.1f);
				
				StartCoroutine(LoadMenu(17, 0f, false, System.String.Empty));
				
				//Interactive Skill Leveling prototype
				Vector3 startPos = BaseObjectScript.thePlayerScript.defenseXpAnimSprite.transform.position;
				Vector3 targetPos = BaseObjectScript.theBoardScript.marker_startingSkill.transform.position;
				BaseObjectScript.theObjectsControllerScript.SpawnSkillActivationFX(startPos,targetPos,5,0.3f,0.3f,0.0f);
				while (instantUseWindowActive) { // The window will close itself once finished
					yield return new WaitForEndOfFrame();
				}
				// A pause closes the window too: the board and pause button stay as the pause left them.
				if(BaseObjectScript.theMainScript.gameState != (int)MainScript_DR.LOOP.RUNNING) yield break;
				// Menu 17 leaves currentMenu at 17, which IsUpgradeMenuActive reports, so it is
				// cleared here.
				currentMenu = 0;
				yield return new WaitForSeconds(0.2f);
				BaseObjectScript.theBoardScript.FadeTilesIn();
			}
			// The pause button comes back whether or not the upgrade window was shown (unless a
			// pause closed it), but only while the level is still running.
			BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(true);
		}
	}

	/// <summary>
	/// Polls once per frame until both destroy flags are cleared, then marks no menu as open.
	/// </summary>
	public IEnumerator ComputeDestroyWindow() {
		while(destroy3x3WindowActive || destroyRowWindowActive) {
			yield return new WaitForEndOfFrame();
		}
		currentMenu = 0;
	}
	
	/// <summary>
	/// Clearing both flags ends ComputeDestroyWindow; the pause button and skill container come
	/// back and the tagged menu set slides down.
	/// </summary>
	public void CloseDestroyWindow() {
		destroy3x3WindowActive = false;
		destroyRowWindowActive = false;
		BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(true);
		BaseObjectScript.theBoardScript.RevealSkillContainer();
		// FindGameObjectWithTag returns one object, so only the first menu set found is hidden.
		GameObject menuObj = GameObject.FindGameObjectWithTag("MenuSet");
		if(menuObj != null) {
			MenuSetScript_DR menu = menuObj.GetComponent<MenuSetScript_DR>();
			if(menu != null && menu.animation != null) {
				menu.HideAndDisable("menu_hide_down_kill");
			}
		}
	}
	
	/// <summary>
	/// Clearing storyInProgress releases the waits in StartNewGame and LevelFinished; the pause
	/// button comes back only while the level has not ended.
	/// </summary>
	public void CloseStoryWindow() {
		if(!BaseObjectScript.thePlayerScript.levelEnded) {
			BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(true);
		}
		GameObject menuObj = GameObject.Find("MenuSet_Story");
		if(menuObj != null) {
			MenuSetScript_DR menu = menuObj.GetComponent<MenuSetScript_DR>();
			if(menu != null && menu.animation != null) {
				menu.HideAndDisable("menu_hide_left_kill");
			}
		}
		storyInProgress = false;
	}
	
	/// <summary>
	/// Sets 60 fps, detects the 3:4 screen shape, seeds level 1 on a fresh save, picks the starting
	/// enemy from saved progress, then shows the intro menu after one second.
	/// </summary>
	protected override void Start() {
		base.Start();
		Application.targetFrameRate = 60; //30, 60 etc.
		
		float screenRatio = (float)Screen.width / (float)Screen.height;
		if ((screenRatio >= 0.74f) && (screenRatio <= 0.76f)) {
			is3x4Ratio = true;
		} else {
			is3x4Ratio = false;
		}
		
		// A zero for level 1 means no progress yet; status 2 makes it selectable.
		if(P31Prefs.getInt("level"+1) == 0) {
			P31Prefs.setInt("level"+1, 2);
		}
		currentEnemyNum = 0;
		// Scans levels 1 to 42 for the first one with status 1 and maps it to an enemy; for
		// example an active level 20 gives enemy 3. If none is found the enemy stays 0.
		for (int i = 1; i < 43; i++) {
			if(P31Prefs.getInt("level"+i) == 1) { //Active
				if(i >= 42) {
					currentEnemyNum = 6;
				} else if(i >= 34) {
					currentEnemyNum = 5;
				} else if(i >= 26) {
					currentEnemyNum = 4;
				} else if(i >= 18) {
					currentEnemyNum = 3;
				} else if(i >= 10) {
					currentEnemyNum = 2;
				} else {
					currentEnemyNum = 1;
				}
				break;
			}
		}
		
		if(!loadStarted) {
			StartCoroutine( LoadStarterObjects() );
		}
		
		// The intro menu appears after a one-second delay, with tiles faded out.
		StartCoroutine( LoadMenu(1, 1) );
		BaseObjectScript.theMainScript.GoToState(0);
		InitScanLines();
	}
	
	/// <summary>
	/// Each frame it counts down the pause lock, updates time scale and music pitch, treats Escape
	/// and Menu as a pause toggle, and advances the idle curve timers.
	/// </summary>
	protected override void LateUpdate() {
		base.LateUpdate();
		
		//Counts down before allowing menu pause/resume
		if(pauseCounter > 0) {
			// GetTimeDelta and timeDelta come from the parent class.
			pauseCounter -= GetTimeDelta();
		}
		
		BaseObjectScript.theMainScript.SetTimeScale();
		BaseObjectScript.theMainScript.SetMusicPitch();

		// Escape or Menu pauses a running level, or closes the pause menu when that is the current
		// menu; both are ignored while tiles are locked or within a second of the last toggle.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)) {
			if(!BaseObjectScript.theBoardScript.GetTilesLocked() && pauseCounter <= 0) {
				if(BaseObjectScript.theMainScript.gameState == (int)MainScript_DR.LOOP.RUNNING && !BaseObjectScript.thePlayerScript.IsLevelOver()) {
					KillAllMenuSets();
					// The pause menu spawns after 0.75 seconds, while the tiles fade and the game
					// pauses at once.
					StartCoroutine(LoadMenu(8,0.75f));
					BaseObjectScript.theBoardScript.FadeTilesOut(0.0f, 0, true, true);
					SetGamePaused(true);
				} else if(currentMenu == 8) {
					GameObject menuObj = GameObject.FindGameObjectWithTag("MenuSet");
					if(menuObj != null) {
						// The tagged object may be a child, so the menu script is read from its
						// root.
						GameObject rootMenuObj = GetRootParentObj(menuObj);
						MenuSetScript_DR menu = rootMenuObj.GetComponent<MenuSetScript_DR>();
						// A pause menu that is already closing (its buttons locked) is left to close.
						if(menu != null && menu.allowButtonClicks) {
							menu.HideAndDisable("menu_hide_up_kill");
							SetGamePaused(false);
							BaseObjectScript.theBoardScript.FadeTilesIn();
							BaseObjectScript.theBoardScript.RevealSkillContainer();
						}
					}
				}
			}
		}
		
		// Keeps the timers from advancing twice in one frame.
		if(lastFrameNum != Time.frameCount) {
			// Doubling the delta makes one 0–1 cycle last 0.5 seconds; subtracting 1 instead of
			// zeroing keeps the remainder, for example 0.98 + 0.04 gives 0.02.
			halfSecondCurveTimer += timeDelta * 2.0f; //PingPong style animation curve movement
			if(halfSecondCurveTimer > 1.0f) {
				halfSecondCurveTimer -= 1.0f;
				BaseObjectScript.theBoardScript.IncrementCurrentPulsingSkill();
			}
			
			oneSecondCurveTimer += timeDelta; //PingPong style animation curve movement
			if(oneSecondCurveTimer > 1.0f) {
				oneSecondCurveTimer -= 1.0f;
			}
			
			twoSecondCurveTimer += timeDelta * 0.5f; //PingPong style animation curve movement
			if(twoSecondCurveTimer > 1.0f) {
				twoSecondCurveTimer -= 1.0f;
			}
		}
		
		lastFrameNum = Time.frameCount;
	}
	
	void OpenQuitMenu() {
	}
	
	void CloseQuitMenu() {
	}	
	
	void QuitApplication() {
		Application.Quit();
	}

	void UnlockNextLevelCheat() {
	}
	
	void UnlockLevelsCheat(bool giveBonus) {
	}
	
	/// <summary>
	/// A full delete wipes all PlayerPrefs; otherwise statuses 0 to 44 are set to 0. Either way,
	/// levels 0 and 44 are then set to 2 if they are zero.
	/// </summary>
	void LockLevelsCheat(bool doFullDelete) {
		BaseObjectScript.theMainScript.PlayThisSound(5, true);
		if(doFullDelete) {
			PlayerPrefs.DeleteAll();
		} else {
			for (int i = 0; i < 45; i++) {
				P31Prefs.setInt("level"+i, 0);
			}
		}
		if(P31Prefs.getInt("level"+0) == 0) {
			P31Prefs.setInt("level"+0, 2);
		}
		if(P31Prefs.getInt("level"+44) == 0) {
			P31Prefs.setInt("level"+44, 2);
		}
	}
	
	/// <summary>
	/// Marks loading as started, starts LoadIAP by name, yields once, then marks loading done.
	/// </summary>
	IEnumerator LoadStarterObjects() {
		loadStarted = true;
		StartCoroutine("LoadIAP");
		yield return new WaitForSeconds(0);
		
		doneLoading = true;
	}
	
	//In-Game Purchases
	IEnumerator LoadIAP() {
		yield return null;
	}
	
	#region Accessors:
	void ComputeStats() {
	}

	/// <summary>
	/// Maps currentLevelNum to an enemy: 1 → 0, 2–9 → 1, 10–17 → 2, 18–25 → 3, 26–33 → 4, 34–41 →
	/// 5, 42 and up → 6; values below 1 leave it unchanged.
	/// </summary>
	void ComputeCurrentEnemyNum() {
		if (currentLevelNum == 1) {
			currentEnemyNum = 0;
		} else if (currentLevelNum >= 2 && currentLevelNum <= 9) {
			currentEnemyNum = 1;
		} else if (currentLevelNum >= 10 && currentLevelNum <= 17) {
			currentEnemyNum = 2;
		} else if (currentLevelNum >= 18 && currentLevelNum <= 25) {
			currentEnemyNum = 3;
		} else if (currentLevelNum >= 26 && currentLevelNum <= 33) {
			currentEnemyNum = 4;
		} else if (currentLevelNum >= 34 && currentLevelNum <= 41) {
			currentEnemyNum = 5;
		} else if (currentLevelNum >= 42) {
			currentEnemyNum = 6;
		}
	}
	
	/// <summary>
	/// Starts a level: resets window flags, shows any opening story and waits for it, resets all
	/// objects, takes the game through state 2 to running, clears the menu codes, unpauses, enables
	/// cameras and shows the level banner.
	/// </summary>
	IEnumerator StartNewGame(int levelNum, bool fromPreviousLevel) {
		currentLevelNum = levelNum;
		Debug.Log("*_*_*   theHudScript.StartNewGame() Level: "+ currentLevelNum +"   *_*_*", this.gameObject);
		drawDebugWindow = false;
		instantUseWindowActive = false;
		destroyRowWindowActive = false;
		
		yield return new WaitForEndOfFrame();
		SetupStoryElementForStartOfLevel();
		while( storyInProgress ) {
			yield return new WaitForEndOfFrame(); //Wait until story is done, then toggle an action
		}
		// The object reset coroutine finishes before the battle is started on the objects
		// controller.
		yield return StartCoroutine( BaseObjectScript.theObjectsControllerScript.ResetAllObjects() );
		yield return new WaitForSeconds(0.05f);
		
		BaseObjectScript.theObjectsControllerScript.StartNewGame();
		BaseObjectScript.theMainScript.GoToState(2);
		BaseObjectScript.theMainScript.GoToState((int)MainScript_DR.LOOP.RUNNING);
		// All menu bookkeeping is cleared because the battle is now running.
		currentMenu = 0;
		nextMenu = 0;
		currentButtonSet = 0;
		// SetGamePaused(false) does nothing if a pause toggle happened within the last second.
		SetGamePaused(false);
		BaseObjectScript.theCameraScript.SetCamerasEnabled(true);
		yield return new WaitForSeconds(0.15f);
		ShowBeginBattleBanner();
		yield return null;
	}
	
	void DoHelpScreen() {
		if(helpMenu > 10) {
			Debug.Log("Getting rid of an error: helpMenu");
		}
	}
	
	/// <summary>
	/// Each banner adds a floating text and then adjusts the most recently added text's lifetime,
	/// rise speed and colour gradient, so the setters must come straight after AddFloatingText.
	/// </summary>
	public void ShowMegaMissileBanner() {
		string message = "Warning!";
		message += "\nMega Missile";
		BaseObjectScript.theHudScript.AddFloatingText(message, new Vector3(0,-1f,0), 17, 0.85f);
		BaseObjectScript.theHudScript.SetLastFloatingTextLifetime(3);
		BaseObjectScript.theHudScript.SetLastFloatingTextSpeed(new Vector2(0,0.8f));
		BaseObjectScript.theHudScript.SetLastFloatingTextGradients(new Color(1.0f,0.2f,0.1f), Color.white);
	}
	
	public void ShowEnemyOffensivePowerupBanner() {
		string message = "Incoming!";
		message += "\nSuper Missile";
		BaseObjectScript.theHudScript.AddFloatingText(message, new Vector3(0,1f,0), 17, 0.75f);
		BaseObjectScript.theHudScript.SetLastFloatingTextLifetime(3);
		BaseObjectScript.theHudScript.SetLastFloatingTextSpeed(new Vector2(0,0.8f));
		BaseObjectScript.theHudScript.SetLastFloatingTextGradients(new Color(1.0f,0.2f,0.1f), Color.white);
	}
	
	public void ShowEnemyDefensivePowerupBanner() {
		string message = "Incoming!";
		message += "\nEnemy Tactic";
		BaseObjectScript.theHudScript.AddFloatingText(message, new Vector3(0,-1f,0), -17, 0.75f);
		BaseObjectScript.theHudScript.SetLastFloatingTextLifetime(3);
		BaseObjectScript.theHudScript.SetLastFloatingTextSpeed(new Vector2(0,0.8f));
		BaseObjectScript.theHudScript.SetLastFloatingTextGradients(new Color(0.2f,0.75f,0.90f), Color.white);
	}
	
	public void ShowBeginBattleBanner() {
		// Level 1 gets no banner.
		if(currentLevelNum > 1) {
			string message = "Level " + GetHyphenatedLevelName();
			message += "\nBegin Battle!";
			BaseObjectScript.theHudScript.AddFloatingText(message, new Vector3(0,-0.75f,0), 0, 0.95f);
			BaseObjectScript.theHudScript.SetLastFloatingTextLifetime(2.5f);
			BaseObjectScript.theHudScript.SetLastFloatingTextSpeed(new Vector2(0,0.9f));
			BaseObjectScript.theHudScript.SetLastFloatingTextGradients(new Color(0.2f,0.9f,0.5f), Color.white);
		}
	}
	
	public void ShowWinBanner(int num) {
		// No win banner is shown on level 42.
		if(currentLevelNum != 42) {
			BaseObjectScript.theHudScript.AddFloatingText("You Win!", new Vector3(0,-0.5f,0), 0, 1.0f);
			BaseObjectScript.theHudScript.SetLastFloatingTextLifetime(2.5f);
			BaseObjectScript.theHudScript.SetLastFloatingTextSpeed(new Vector2(0,0.5f));
			BaseObjectScript.theHudScript.SetLastFloatingTextGradients(Color.green, Color.white);
		}
	}
	
	public void ShowLoseBanner(int num) {
		AddFloatingText("You Failed!", new Vector3(0,-0.5f,0), 0, 1.0f);
		BaseObjectScript.theHudScript.SetLastFloatingTextLifetime(2.5f);
		BaseObjectScript.theHudScript.SetLastFloatingTextSpeed(new Vector2(0,0.5f));
		SetLastFloatingTextGradients(Color.red, Color.white);
	}
	
	/// <summary>
	/// Builds "enemy-stage" from currentEnemyNum and the position inside the eight-level block. For
	/// example, level 11 with enemy 2 gives (11-2)%8+1 = 2, so "2-2", and level 9 gives "1-8";
	/// levels 1 and 42 use fixed strings.
	/// </summary>
	public string GetHyphenatedLevelName() {
		if(currentLevelNum == 1) {
			return "0-1";
		} else if(currentLevelNum == 42) {
			return "6-1"; //latest opponent's first level
		}
		return (GetCurrentEnemyNum() + "-" + (((currentLevelNum-2)%8)+1).ToString() );
	}
	
	void DisplayObjective() {
	}
	
	/// <summary>
	/// Ignored within a second of the last toggle. Pausing enters state 6 and records menu 8, and
	/// resuming passes through state 7 to running; either way the one-second lock starts again.
	/// </summary>
	public void SetGamePaused(bool paused) {
		if(!IsGameEnding() && pauseCounter <= 0) {
			if(paused) {
				BaseObjectScript.theMainScript.GoToState(6);
				currentMenu = 8;
				currentButtonSet = 8;
				drawDebugWindow = paused;
				BaseObjectScript.theObjectsControllerScript.theGlobeObj.HideGlobe();
				BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(false);
			} else if(!paused) {
				currentMenu = 0;
				BaseObjectScript.theMainScript.GoToState(7);
				BaseObjectScript.theMainScript.GoToState((int)MainScript_DR.LOOP.RUNNING);
				drawDebugWindow = paused;
				BaseObjectScript.theCameraScript.SetCamerasEnabled(true);
				BaseObjectScript.theObjectsControllerScript.theGlobeObj.RevealGlobe();
				BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(true);
			}
			pauseCounter = 1.0f;
		}
	}

	//Bonus calculations
	public int GetChainLengthBonusRamAmount() {
		// Bonus from the longest chain this round, with strict thresholds: 11–15 → 10, 16–20 → 20,
		// 21–25 → 35, 26–30 → 50, 31 or more → 75, and 10 or less → 0.
		int chainLengthBonus = 0;
		if(BaseObjectScript.theBoardScript.longestChainCompletedThisRound > 30) {
			chainLengthBonus = 75;
		} else if(BaseObjectScript.theBoardScript.longestChainCompletedThisRound > 25) {
			chainLengthBonus = 50;
		} else if(BaseObjectScript.theBoardScript.longestChainCompletedThisRound > 20) {
			chainLengthBonus = 35;
		} else if(BaseObjectScript.theBoardScript.longestChainCompletedThisRound > 15) {
			chainLengthBonus = 20;
		} else if(BaseObjectScript.theBoardScript.longestChainCompletedThisRound > 10) {
			chainLengthBonus = 10;
		}
		return chainLengthBonus;
	}
	
	/// <summary>
	/// The base reward grows by 25 every four levels and is raised to at least 100: level 10 gives
	/// 50+2*25 = 100 and level 20 gives 175. A loss divides it by 5 (175 → 35), and difficulty 1 or
	/// above scales it by the difficulty modifier.
	/// </summary>
	public int GetRamAmountGainedForCurrentLevel() {
		int ramGained = 50+(currentLevelNum/4)*25;
		ramGained = Mathf.Clamp(ramGained, 100, 99999);
		if(!levelWon) {
			ramGained /= 5;
		}
		if(BaseObjectScript.theMainScript.difficulty >= 1) {
			ramGained = (int)(BaseObjectScript.theMainScript.GetDifficultyModifier() * ramGained);
		}
		return ramGained;
	}
	
	/// <summary>
	/// Ends a level: pays RAM and saves stats, plays any post-level story on a win and waits for
	/// it, records the award and unlocks, then schedules the level-end menu and music.
	/// </summary>
	public IEnumerator LevelFinished(bool victory) {
		bool earnedNewAwardType = false;
		levelWon = victory;
		
		BaseObjectScript.theBoardScript.LevelFinished();
		BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(false);
		
		firstTimeBeatingLevel = false;
		// A status below 3 means the level had not been beaten, so this win earns the first-win
		// bonus.
		if(victory && P31Prefs.getInt("level"+currentLevelNum) < 3) {
			firstTimeBeatingLevel = true;
		}
		
		//Give RAM
		int totalRamEarned = GetRamAmountGainedForCurrentLevel() + GetChainLengthBonusRamAmount();
		//Bonus for first win
		if(firstTimeBeatingLevel) {
			// Worked example for a first win on level 20 with a longest chain of 22: 175 + 35 =
			// 210, plus 175 for the first win = 385, plus 17 (175/10) at full health = 402; a mod
			// power of 10 adds 402*10/100 = 40, giving 442.
			totalRamEarned += GetRamAmountGainedForCurrentLevel();
		}
		
		//Bonus for finishing at full health
		if (BaseObjectScript.thePlayerScript.GetHealth() >= BaseObjectScript.thePlayerScript.GetHealthMax()) {
			totalRamEarned += BaseObjectScript.theHudScript.GetRamAmountGainedForCurrentLevel()/10;
		}

		//RAM bonus mod
		if(BaseObjectScript.thePlayerScript.IsModActive(ItemType.MOD_CREDIT_BONUS)) {
			// Integer arithmetic runs left to right, so multiplying before dividing by 100 keeps
			// small percentages from rounding to zero.
			totalRamEarned += totalRamEarned * BaseObjectScript.miscFuncs.GetModPower(ItemType.MOD_CREDIT_BONUS)/100;
		}
		
		//Give RAM to player
		BaseObjectScript.thePlayerScript.GiveRam(totalRamEarned);
		// Stats are saved before any story plays.
		BaseObjectScript.thePlayerScript.SavePlayerStats();
		
		if(victory) {
			SetupStoryElementForEndOfLevel();
			while( storyInProgress ) {
				yield return new WaitForEndOfFrame(); //Wait until story is done, then toggle an action
			}
		}
		
		if(victory) {
			ComputeStats();
			AwardEndOfLevelAchievements(currentLevelNum, false);
			
			// Award code: no damage taken on difficulty 1 or above → 7, full health → 6, at least
			// 80% health → 5, otherwise 4. For example, 40 of 50 health is 0.8, which gives 5.
			float healthPercent = (float) BaseObjectScript.thePlayerScript.GetHealth() / (float) BaseObjectScript.thePlayerScript.GetHealthMax();
			if(BaseObjectScript.thePlayerScript.GetDamageTakenFromCurrentBattle() <= 0 && BaseObjectScript.theMainScript.difficulty >= 1) {
				lastLevelAwardType = 7; // NK+3S
			} else if(BaseObjectScript.thePlayerScript.GetHealth() >= BaseObjectScript.thePlayerScript.GetHealthMax()) {
				lastLevelAwardType = 6; // NK+3S
			} else if(healthPercent >= 0.8f) {
				lastLevelAwardType = 5; // +1S
			} else {
				lastLevelAwardType = 4; // +0
			}
			
			// Only an improvement is stored, so a worse replay never lowers a level's status.
			if(P31Prefs.getInt("level" + currentLevelNum) < lastLevelAwardType) {
				P31Prefs.setInt("level" + currentLevelNum, lastLevelAwardType);
				earnedNewAwardType = true;
			}
			
			// Codes 0–49 are mods, and 101–199 are skills offset by 101 (103 → skill 2); other
			// values unlock nothing, and an item already unlocked is left alone.
			int itemNum = BaseObjectScript.miscFuncs.GetNewItemUnlock();
			if(itemNum > -1 && itemNum < 50) { //Mod unlock
				if(P31Prefs.getInt("modLevels"+itemNum) < 1) {
					BaseObjectScript.thePlayerScript.UnlockMod(itemNum, true);
				}
			} else if(itemNum > 100 && itemNum < 200) {
				itemNum -= 101;
				if(P31Prefs.getInt("skillLevels"+itemNum) < 1) {
					BaseObjectScript.thePlayerScript.UnlockSkill(itemNum, true);
				}
			}
			
			//Unlock next level
			if(P31Prefs.getInt("level"+(currentLevelNum+1)) == 0) {
				// The next level becomes selectable (status 1) only while it is still locked, so
				// any higher saved status is kept.
				P31Prefs.setInt("level"+(currentLevelNum+1), 1);
			}
		} else { //!victory
			lastLevelAwardType = 0;
		}
		
		BaseObjectScript.theMainScript.GoToState(0);
		// currentMenu becomes 11 at once, so IsOnEndScreen is already true during the two-second
		// wait before the level-end menu spawns.
		currentMenu = 11;
		currentButtonSet = currentMenu;
		StartCoroutine( LoadMenu(11, 2.0f) );
		BaseObjectScript.theObjectsControllerScript.theGlobeObj.ResetGlobeColor();
		endScreenClicked = false;
		BaseObjectScript.theMainScript.PlayLevelFinishedMusic();
		
		// Fades out the level-finished music over 7 seconds.
		BaseObjectScript.theMainScript.StartFadingOutCurrentMusic(7.0f);
		yield return null;
	}
	
	/// <summary>
	/// Returns at once when no achievement script exists, and otherwise does nothing further.
	/// </summary>
	void AwardEndOfLevelAchievements(int levelNum, bool perfectBonus)	{
		if(!BaseObjectScript.theAchievementScript) {
			return; // Mobile only functionality
		}
	}
	#endregion
	
	void PlayButtonClickSound() {
		// Click sound with a random pitch between 0.95 and 1.05.
		BaseObjectScript.theMainScript.PlayThisSound( 14, UnityEngine.Random.Range(0.95f, 1.05f) );
	}
	
	protected override void DrawDebug() {
	}
	
	/// <summary>
	/// Follows parent links up to the top-level object; a null input returns null.
	/// </summary>
	GameObject GetRootParentObj(GameObject obj) {
		if(obj == null) { return null; }
		while(obj.transform.parent != null) {
			obj = obj.transform.parent.gameObject;
		}
		return obj;
	}
	
	/// <summary>
	/// Flips the scan-line overlay and stores the new state as 1 or 0 under "scanlines"; nothing
	/// happens if no SCAN_LINES object exists.
	/// </summary>
	void ToggleScanLines() {
		if(scanLineContainer == null) {
			scanLineContainer = GameObject.Find("SCAN_LINES");
		}
		if (scanLineContainer != null) {
			scanlinesOn = !scanlinesOn;
			scanLineContainer.SetActiveRecursively(scanlinesOn);
			if(scanlinesOn) { P31Prefs.setInt("scanlines", 1); }
			else { P31Prefs.setInt("scanlines", 0); }
		}
	}
	
	/// <summary>
	/// Applies the stored scan-line setting at startup; only a stored 1 turns them on.
	/// </summary>
	void InitScanLines() {
		scanlinesOn = P31Prefs.getInt("scanlines") == 1;
		scanLineContainer = GameObject.Find("SCAN_LINES");
		if (scanLineContainer != null) {
			scanLineContainer.SetActiveRecursively(scanlinesOn);
		}
	}
	
	/// <summary>
	/// Plays the slide-down kill animation on each tagged menu that is not already animating,
	/// clears all window flags so the waiting coroutines finish, and cancels any destroy action on
	/// the board.
	/// </summary>
	void KillAllMenuSets() {
		GameObject[] menuObjArray = GameObject.FindGameObjectsWithTag("MenuSet");
		foreach(GameObject obj in menuObjArray) {
			if(obj != null && obj.animation != null && !obj.animation.isPlaying) {
				obj.animation.Play("menu_hide_down_kill");
			}
		}
		destroy3x3WindowActive = false;
		destroyRowWindowActive = false;
		instantUseWindowActive = false;
		BaseObjectScript.theBoardScript.CancelDestroyAction();
	}
	
	/// <summary>
	/// Finds the clicked object's root menu and refuses the click while that menu blocks clicks. It
	/// then maps the object to a button name, runs that button's action, and plays the click or
	/// error sound depending on whether the click was consumed.
	/// </summary>
	public override bool ComputeClickableActivation(GameObject obj) {
		bool consumedClick = false;
		GameObject rootMenuObj = GetRootParentObj(obj);
		// menu is null when the root has no menu-set script, and menuName then stays empty.
		MenuSetScript_DR menu = rootMenuObj.GetComponent<MenuSetScript_DR>();
		MenuOptionScript_DR menuOption = obj.GetComponent<MenuOptionScript_DR>();
		Clickable clickedScript = obj.GetComponent<Clickable>();
		string menuName = string.Empty;
		
		if (menu != null) {
			menuName = menu.name;
			if(!menu.allowButtonClicks) {
				Debug.Log("MenuSet allowButtonClicks is false so this button click is not allowed");
				return false;
			}
		}
		
		// Objects tagged MenuOption share one case, and any object whose name contains
		// button_Level is handled as a level button.
		string objName = (obj.tag == "MenuOption") ? "button_MenuOption" : obj.name;
		if(obj.name.Contains("button_Level")) {//Level buttons
			objName = "button_Level";
		}
		
		switch (objName) {
			case "button_Play":
				menu.HideAndDisable("menu_hide_up_kill");
				// If level 1 has already been beaten the player goes to level select; otherwise
				// level 1 starts directly, with its opening story.
				if(P31Prefs.getInt("level"+1) >= 3) {
					StartCoroutine(LoadMenu(3,0.4f));
				} else {
					BaseObjectScript.theCameraScript.HideMonitor();
					StartCoroutine( StartNewGame(1,false) );
				}
				consumedClick = true;
				break;
				
			// Going to the main menu also restarts menu music and reinitialises the player.
			case "button_GoToMain":
				menu.HideAndDisable("menu_hide_up_kill");
				StartCoroutine(LoadMenu(2,0.4f));
				BaseObjectScript.theMainScript.PlayThisSound_NormalPitch(4);
				BaseObjectScript.theMainScript.StartMenuMusic();
				BaseObjectScript.thePlayerScript.InitPlayer();
				consumedClick = true;
				break;
				
			case "button_Ready":
				menu.HideAndDisable("menu_hide_up_kill");
				StartCoroutine(LoadMenu(3,0.4f));
				consumedClick = true;
				break;
				
			case "button_ReplayLevel":
				menu.HideAndDisable("menu_hide_up_kill");
				StartCoroutine( StartNewGame(currentLevelNum, true) );
				consumedClick = true;
				break;
				
			// Only levels with a stored status above 0 start. The chosen level first opens the
			// stats manager on tactics, and button_Next there eventually starts it.
			case "button_Level":
				ClickableLevelSelect_DR clickedLevelButton = obj.GetComponent<ClickableLevelSelect_DR>();
				if(clickedLevelButton != null && P31Prefs.getInt("level"+clickedLevelButton.GetAssociatedlevelNum()) > 0) {
					nextLevelToStart = clickedLevelButton.GetAssociatedlevelNum();
					menu.HideAndDisable("menu_hide_up_kill");
					StartCoroutine( LoadMenu(10,1.5f) );
					ManageTactics();
					BaseObjectScript.theCameraScript.HideMonitor();
					consumedClick = true;
				}
				break;
				
			case "button_Difficulty":
				// Difficulty is increased by one step. Any limit or wrap is handled by
				// SetDifficulty.
				BaseObjectScript.theMainScript.SetDifficulty(BaseObjectScript.theMainScript.difficulty+1);
				SetDifficultyButtonText(clickedScript);
				consumedClick = true;
				break;
				
			case "button_About":
				menu.HideAndDisable("menu_hide_up_kill");
				StartCoroutine(LoadMenu(6,0.4f));
				BaseObjectScript.theObjectsControllerScript.theGlobeObj.RevealGlobe();
				BaseObjectScript.theCameraScript.HideMonitor();
				consumedClick = true;
				break;
				
			case "button_Options":
				menu.HideAndDisable("menu_hide_up_kill");
				StartCoroutine(LoadMenu(5,0.4f)); 
				consumedClick = true;
				break;
				
			// Toggling music refreshes the button label, for example "Music: 50%" at volume 0.5,
			// or "Music: Off".
			case "button_Music":
				BaseObjectScript.theMainScript.SetMusicEnabled(!BaseObjectScript.theMainScript.GetMusicEnabled());
				SetMusicButtonText(clickedScript);
				consumedClick = true;
				break;
				
			case "button_Music_Up":
				BaseObjectScript.theMainScript.SetMusicEnabled(true);
				BaseObjectScript.theMainScript.IncreaseMusicVolume();
				SetMusicButtonText(clickedScript);
				consumedClick = true;
				break;
				
			// Lowering the volume while music is off turns it back on if any volume remains.
			case "button_Music_Down":
				BaseObjectScript.theMainScript.DecreaseMusicVolume();
				if(!BaseObjectScript.theMainScript.GetMusicEnabled() && BaseObjectScript.theMainScript.GetMusicVolume() > 0) {
					BaseObjectScript.theMainScript.SetMusicEnabled(true);
				}
				SetMusicButtonText(clickedScript);
				consumedClick = true;
				break;
				
			case "button_Sound":
				BaseObjectScript.theMainScript.SetSoundEnabled(!BaseObjectScript.theMainScript.GetSoundEnabled());
				SetSoundButtonText(clickedScript);
				consumedClick = true;
				break;
				
			case "button_Sound_Up":
				BaseObjectScript.theMainScript.SetSoundEnabled(true);
				BaseObjectScript.theMainScript.IncreaseSoundVolume();
				SetSoundButtonText(clickedScript);
				consumedClick = true;
				break;
				
			case "button_Sound_Down":
				BaseObjectScript.theMainScript.DecreaseSoundVolume();
				if(!BaseObjectScript.theMainScript.GetSoundEnabled() && BaseObjectScript.theMainScript.GetSoundVolume() > 0) {
					BaseObjectScript.theMainScript.SetSoundEnabled(true);
				}
				SetSoundButtonText(clickedScript);
				consumedClick = true;
				break;
				
			// Pause and Resume share one case: while running, the game pauses just as with Escape;
			// otherwise it resumes by closing the clicked button's own menu.
			case "button_Pause": case "button_Resume":
				if(!BaseObjectScript.theBoardScript.GetTilesLocked() && pauseCounter <= 0) {
					if(BaseObjectScript.theMainScript.gameState == (int)MainScript_DR.LOOP.RUNNING) {
						KillAllMenuSets();
						StartCoroutine(LoadMenu(8,0.75f));
						BaseObjectScript.theBoardScript.FadeTilesOut(0.0f, 0, true, true);
						SetGamePaused(true);
						consumedClick = true;
					} else {
						GameObject menuObj = GameObject.FindGameObjectWithTag("MenuSet");
						if(menuObj != null && menu != null) {
							// This hides the clicked button's own menu, so the board's pause
							// button, which has none, does nothing here.
							menu.HideAndDisable("menu_hide_up_kill");
							SetGamePaused(false);
							BaseObjectScript.theBoardScript.FadeTilesIn();
							BaseObjectScript.theBoardScript.RevealSkillContainer(); //Added desired dissapear from pause.
							consumedClick = true;
						}
					}
				}
				break;
				
			// Prev depends on the menu: level select steps back one enemy but not below 0, the
			// stats manager goes from tactics back to level select or from mods back to tactics,
			// and tooltips page back.
			case "button_Prev":
				switch(menuName) {
					case "MenuSet_LevelSelect":
						MenuSetScript_LevelSelect_DR levelSelectMenu = menu.GetComponent<MenuSetScript_LevelSelect_DR>();
						currentEnemyNum--;
						if(currentEnemyNum < 0) {
							currentEnemyNum = 0;
						}
						levelSelectMenu.StartCoroutine(levelSelectMenu.SetupLevelButtons());
						levelSelectMenu.globeLevelSelectObj.RotateToEnemyCountry();
						consumedClick = true;
						break;

					case "MenuSet_Stats_Manager":
						if(IsASkillHighlighted()) { //Backtrack to LevelSelect
							menu.HideAndDisable("menu_hide_right_kill");
							StartCoroutine(LoadMenu(3,1.5f, false, "menu_show_right"));
							BaseObjectScript.theCameraScript.ShowMonitor();
						} else {
							menu.HideAndDisable("menu_hide_right_kill");
							StartCoroutine(LoadMenu(10,0.6f, false, "menu_show_left"));
							ManageTactics();
						}
						consumedClick = true;
						break;
						
					case "MenuSet_Tooltip":
						MenuSetScript_Tooltip_DR tipMenu = menu.GetComponent<MenuSetScript_Tooltip_DR>();
						tipMenu.ShowPrevTooltip();
						consumedClick = true;
						break;
				}
				break;
				
			// Next depends on the menu: level select steps forward to an unlocked enemy up to 6,
			// the stats manager goes tactics → mods → level start, the level-end menu moves on to
			// the next level, and tooltips page forward.
			case "button_Next":
				switch(menuName) {
					case "MenuSet_LevelSelect":
						// IsEnemyUnlocked checks the first level of the next enemy's block.
						if(BaseObjectScript.theHudScript.IsEnemyUnlocked(currentEnemyNum+1)) {
							MenuSetScript_LevelSelect_DR levelSelectMenu = menu.GetComponent<MenuSetScript_LevelSelect_DR>();
							currentEnemyNum++;
							if(currentEnemyNum >= 7) {
								currentEnemyNum = 6;
							}
							levelSelectMenu.StartCoroutine(levelSelectMenu.SetupLevelButtons());
							levelSelectMenu.globeLevelSelectObj.RotateToEnemyCountry();
							consumedClick = true;
						}
						break;

					case "MenuSet_Stats_Manager":
						menu.HideAndDisable("menu_hide_left_kill");
						// Checks mods 0 to 12; with none owned, the mods page is skipped and the
						// level starts straight away.
						bool hasNoMods = true;
						for (int i = 0; i < 13; i++) {
							if(BaseObjectScript.thePlayerScript.GetModLevel(i) > 0) {
								hasNoMods = false;
								break;
							}
						}
						if(IsAModHighlighted() || hasNoMods) { //Skip upgrade menu
							StartCoroutine(StartNewGame(nextLevelToStart, false));
						} else { //Show upgrade menu
							StartCoroutine(LoadMenu(10,0.6f));
							ManageMods();
						}
						consumedClick = true;
						break;
						
					case "MenuSet_LevelEnd":
						menu.HideAndDisable("menu_hide_up_kill");
						
						// Read before currentLevelNum is incremented, so it refers to the level
						// just finished. Finishing 9 moves to 10 and returns to level select,
						// while finishing 41 moves to 42 and goes straight to the stats manager.
						bool finalLevelForEnemy = IsFinalLevelForEnemy();
						currentLevelNum++;
						ComputeCurrentEnemyNum();
						nextLevelToStart = currentLevelNum;
						
						BaseObjectScript.theMainScript.PauseAllMusic();
						BaseObjectScript.theMainScript.StartMenuMusic();
						BaseObjectScript.theObjectsControllerScript.HideObjects();
						if(finalLevelForEnemy && currentLevelNum != 42) {
							StartCoroutine(LoadMenu(3,1.5f));
							BaseObjectScript.theCameraScript.ShowMonitor();
						} else {
							StartCoroutine(LoadMenu(10,1.75f));
							ManageTactics();
						}
						consumedClick = true;
						break;
						
					case "MenuSet_Tooltip":
						MenuSetScript_Tooltip_DR menuScript = menu.GetComponent<MenuSetScript_Tooltip_DR>();
						menuScript.ShowNextTooltip();
						consumedClick = true;
						break;
				}
				break;
				
			// Back, Exit and Quit share handling, chosen by the name of the menu that owns the
			// button.
			case "button_Back": case "button_Exit": case "button_Quit":
				switch(menuName) {
					// Leaving from pause hides the battle objects, turns off the tutorial manager
					// and returns to the main menu after 1.5 seconds.
					case "MenuSet_Pause":
						menu.HideAndDisable("menu_hide_up_kill");
						BaseObjectScript.theObjectsControllerScript.HideObjects();
						BaseObjectScript.theCameraScript.ShowMonitor();
						BaseObjectScript.theBoardScript.tutorialManagerActive = false;
						StartCoroutine(LoadMenu(2,1.5f));
						consumedClick = true;
						break;
						
					case "MenuSet_LevelEnd":
						menu.HideAndDisable("menu_hide_up_kill");
						StartCoroutine(LoadMenu(3,1.5f));
						BaseObjectScript.theObjectsControllerScript.HideObjects();
						BaseObjectScript.theCameraScript.ShowMonitor();
						BaseObjectScript.theMainScript.PauseAllMusic();
						BaseObjectScript.theMainScript.StartMenuMusic();
						consumedClick = true;
						break;
						
					case "MenuSet_About":
						menu.HideAndDisable("menu_hide_up_kill");
						StartCoroutine(LoadMenu(2,0.4f));
						BaseObjectScript.theObjectsControllerScript.theGlobeObj.HideGlobe();
						BaseObjectScript.theCameraScript.ShowMonitor();
						consumedClick = true;
						break;
						
					case "MenuSet_Stats":
						menu.HideAndDisable("menu_hide_up_kill");
						StartCoroutine(LoadMenu(2,0.4f));
						BaseObjectScript.theCameraScript.ShowMonitor();
						consumedClick = true;
						break;
						
					case "MenuSet_LevelSelect":
						menu.HideAndDisable("menu_hide_up_kill");
						StartCoroutine(LoadMenu(2,0.4f));
						consumedClick = true;
						break;
						
					case "MenuSet_Options":
						menu.HideAndDisable("menu_hide_up_kill");
						// State 6 is the paused state set by SetGamePaused, so Options goes back
						// to the pause menu during a game and to the main menu otherwise.
						if(BaseObjectScript.theMainScript.gameState == 6) { //Pause
							StartCoroutine(LoadMenu(8,0.4f)); 
						}else { //MainMenu
							StartCoroutine(LoadMenu(2,0.4f));
						}
						consumedClick = true;
						break;
						
					// Closing the destroy window also cancels the pending destroy action on the
					// board.
					case "MenuSet_Destroy":
						CloseDestroyWindow();
						BaseObjectScript.theBoardScript.CancelDestroyAction();
						consumedClick = true;
						break;
						
					case "MenuSet_Tooltip":
						// Within a second of a pause the tip stays open, as play could not resume.
						if(BaseObjectScript.theMainScript.gameState != (int)MainScript_DR.LOOP.RUNNING && pauseCounter > 0) break;
						menu.HideAndDisable("menu_hide_up_kill");
						MenuSetScript_Tooltip_DR menuScript = menu.GetComponent<MenuSetScript_Tooltip_DR>();
						// A tooltip closed while the game is not running resumes play;
						// closingTasksAllowed is cleared on the tooltip script first.
						if(BaseObjectScript.theMainScript.gameState != (int)MainScript_DR.LOOP.RUNNING) { //GAME_STATE_RUNNING is mutable and variable
							menuScript.closingTasksAllowed = false;
							SetGamePaused(false);
							BaseObjectScript.theBoardScript.FadeTilesIn();
						}
						currentMenu = 0;
						consumedClick = true;
						break;
						
					// Leaving the RAM store reopens the stats manager.
					case "MenuSet_RamStore":
						menu.HideAndDisable("menu_hide_down_kill");
						StartCoroutine(LoadMenu(10,1.2f));
						consumedClick = true;
						break;
						
					case "MenuSet_ResetGame":
						menu.HideAndDisable("menu_hide_up_kill");
						StartCoroutine(LoadMenu(5,0.4f));
						consumedClick = true;
						break;
						
					// Back on the main menu quits the application.
					case "MenuSet_MainMenu":
						Application.Quit();
						consumedClick = true;
						break;
						
					// Back on a story advances it through the story script, while button_Skip
					// below ends it.
					case "MenuSet_Story":
						MenuSetScript_Story_DR storyMenu = menu.GetComponent<MenuSetScript_Story_DR>();
						if(storyMenu != null) {
							storyMenu.ContinueStory();
							consumedClick = true;
						}
						break;
						
					// Other menus return to the main menu, but the click is not marked consumed,
					// so the error sound follows.
					default:
						menu.HideAndDisable("menu_hide_up_kill");
						StartCoroutine(LoadMenu(2,0.4f));
						break;
				}
				break;
				
			case "button_Skip":
				MenuSetScript_Story_DR skipStoryMenu = menu.GetComponent<MenuSetScript_Story_DR>();
				if(skipStoryMenu != null) {
					skipStoryMenu.SkipStory();
					consumedClick = true;
				}
				break;
				
			// Help closes the current menu and opens the tooltip sequence with navigation buttons,
			// starting at tip 1 in card tile mode and at tip 3 otherwise.
			case "button_Help":
				menu.HideAndDisable("menu_hide_up_kill");
				
				if(BaseObjectScript.theBoardScript.IsTileModeCard()) {
					StartCoroutine(ShowTooltip(1, true ));
				} else {
					StartCoroutine(ShowTooltip(3, true ));
				}

				consumedClick = true;
				break;
				
			case "button_MenuOption":
				menu.HighlightOption(menuOption);
				consumedClick = true;
				break;
				
			// Cancel on the stats manager cancels a purchase and leaves the click unconsumed.
			case "button_Cancel":
				switch(menuName) {
					case "MenuSet_Stats_Manager":
						statsManagerMenu.PurchaseCancelled();
						break;
				}
				break;
				
			case "button_Equip":
				statsManagerMenu.ComputeEquipItem();
				consumedClick = true;
				break;
				
			case "button_Upgrade":
				statsManagerMenu.UpgradeButtonPressed();
				consumedClick = true;
				break;
				
			case "button_ConfirmUpgrade":
				statsManagerMenu.PurchaseConfirmed();
				consumedClick = true;
				break;
				
			case "button_GetMoreRam":
				consumedClick = true;
				break;
				
			case "button_ManageTactics":
				menu.HideAndDisable("menu_hide_up_kill");
				StartCoroutine(LoadMenu(10,0.85f));
				ManageTactics();
				BaseObjectScript.theCameraScript.HideMonitor();
				consumedClick = true;
				break;
				
			case "button_ManageMods":
				menu.HideAndDisable("menu_hide_up_kill");
				StartCoroutine(LoadMenu(10,0.85f));
				ManageMods();
				BaseObjectScript.theCameraScript.HideMonitor();
				consumedClick = true;
				break;
				
			// Accepting needs a selected option with a non-zero type. It closes the window, clears
			// instantUseWindowActive so ComputeUpgrades can finish, applies the item at the
			// option's position and resumes play.
			case "button_AcceptUpgrade":
				int itemNum = menu.GetAcceptedMenuOptionType();
				if(itemNum != 0) {
					Vector3 itemPos = menu.GetAcceptedMenuOptionPosition();
					menu.HideAndDisable("menu_hide_down_kill");
					instantUseWindowActive = false;
					BaseObjectScript.thePlayerScript.TriggerInstantUseItem(itemNum, itemPos);
					BaseObjectScript.theBoardScript.RevealSkillContainer();
					SetGamePaused(false);
					consumedClick = true;
				}
				break;
				
			// These buttons open external web pages in the browser.
			case "button_MoreGames":
				Application.OpenURL("http://www.gamestudio.example/mobile/");
				consumedClick = true;
				break;
				
			case "button_Facebook":
				Application.OpenURL("http://www.facebook.com/ExampleGameStudio");
				consumedClick = true;
				break;
				
			case "button_Twitter":
				Application.OpenURL("http://twitter.com/#!/ExampleGameStudio");
				consumedClick = true;
				break;
				
			case "button_BuyMovie":
				Application.OpenURL("http://click.linksynergy.com/fs-bin/stat?id=YOUR_AFFILIATE_ID&offerid=146261&type=3&subid=0&tmpid=1826&RD_PARM1=http%253A%252F%252Fitunes.apple.com%252FWebObjects%252FMZStore.woa%252Fwa%252FviewMovie%253Fid%253D268643342%2526s%253D143441%2526uo%253D6%2526partnerId%253D30");
				consumedClick = true;
				break;
				
			// Each beep button plays sound 26 at its own pitch and shows a trail on the globe.
			case "button_Beep_Alex":
				BaseObjectScript.theMainScript.PlayThisSound(26, 0.9f);
				StartCoroutine( BaseObjectScript.theObjectsControllerScript.theGlobeObj.ShowTrail(true, 0.5f, false) );
				consumedClick = true;
				break;
				
			case "button_Beep_Thanks":
				BaseObjectScript.theMainScript.PlayThisSound(26, 1.0f);
				StartCoroutine( BaseObjectScript.theObjectsControllerScript.theGlobeObj.ShowTrail(true, 0.5f, false) );
				consumedClick = true;
				break;
				
			case "button_Beep_Jordan":
				BaseObjectScript.theMainScript.PlayThisSound(26, 1.1f);
				StartCoroutine( BaseObjectScript.theObjectsControllerScript.theGlobeObj.ShowTrail(false, 0.5f, false) );
				consumedClick = true;
				break;
				
			case "button_Beep_Casey":
				BaseObjectScript.theMainScript.PlayThisSound(26, 1.2f);
				StartCoroutine( BaseObjectScript.theObjectsControllerScript.theGlobeObj.ShowTrail(false, 0.5f, false) );
				consumedClick = true;
				break;
				
			// The Game Center buttons count only when the service is available; a player who is
			// not signed in is asked to authenticate instead.
			case "button_Achievements":
				if(GameCenterBinding.isGameCenterAvailable()) {
					if(GameCenterBinding.isPlayerAuthenticated()) {
						GameCenterBinding.showAchievements();
					} else {
						GameCenterBinding.authenticateLocalPlayer();
					}
					consumedClick = true;
				}
				break;
				
			case "button_Leaderboards":
				if(GameCenterBinding.isGameCenterAvailable()) {
					if(GameCenterBinding.isPlayerAuthenticated()) {
						GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
					} else {
						GameCenterBinding.authenticateLocalPlayer();
					}
					consumedClick = true;
				}
				break;
				
			case "button_ScanLines":
				ToggleScanLines();
				consumedClick = true;
				break;
				
			case "button_OpenResetConfirm":
				menu.HideAndDisable("menu_hide_up_kill");
				StartCoroutine(LoadMenu(21,0.5f));
				consumedClick = true;
				break;
				
			// Keeps totalNukesLaunched across FullReset, deletes the statuses of levels 1 to 42,
			// makes level 1 selectable again and returns to the intro menu.
			case "button_DeletePrefs":
				int savedNukesLaunched = BaseObjectScript.thePlayerScript.totalNukesLaunched;
				BaseObjectScript.thePlayerScript.FullReset();
				BaseObjectScript.thePlayerScript.totalNukesLaunched = savedNukesLaunched;
				BaseObjectScript.thePlayerScript.SavePlayerStats();
				
				//Reset Levels
				for (int i = 1; i < 43; i++) {
					P31Prefs.removeObjectForKey("level"+i);
				}
				P31Prefs.setInt("level"+1, 2);
				
				AddFloatingText("Deleted ALL\nUser Data", new Vector3(0,0,0), -20, 0.65f);
				SetLastFloatingTextGradients(Color.red,Color.white);
				SetLastFloatingTextLifetime(2.5f);
				menu.HideAndDisable("menu_hide_up_kill");
				StartCoroutine(LoadMenu(1,1.0f));
				// Level and enemy are reset so the next banner and lookups start from level 1.
				currentLevelNum = 1;
				ComputeCurrentEnemyNum();
				
				BaseObjectScript.theObjectsControllerScript.HideObjects();
				BaseObjectScript.theCameraScript.ShowMonitor();
				BaseObjectScript.theMainScript.PlayThisSound_NormalPitch(2);
				consumedClick = true;
				break;
				
			// Debug buttons: resume, a forced win or loss through 9999 damage, and resource
			// grants.
			case "button_Debug_Resume":
				menu.HideAndDisable("menu_hide_up_kill");
				if(BaseObjectScript.theMainScript.IsMainGameActive()) {
					BaseObjectScript.theBoardScript.RevealBoard(false);
				}
				break;
				
			case "button_Debug_Win":
				menu.HideAndDisable("menu_hide_up_kill");
				BaseObjectScript.theOpponentScript.Damage(9999, 0);
				BaseObjectScript.theBoardScript.FadeTilesIn();
				break;
				
			case "button_Debug_Lose":
				menu.HideAndDisable("menu_hide_up_kill");
				BaseObjectScript.thePlayerScript.Damage(9999, 0);
				BaseObjectScript.theBoardScript.FadeTilesIn();
				break;

			case "button_Debug_ScanLines":
				ToggleScanLines();
				break;
				
			case "button_Debug_UnlockLevels":
				UnlockLevelsCheat(false);
				break;
				
			case "button_Debug_Money":
				BaseObjectScript.thePlayerScript.GiveMoney(500);
				break;
				
			case "button_Debug_Ram":
				BaseObjectScript.thePlayerScript.GiveRam(1000);
				break;
				
			case "button_Debug_OppDef":
				BaseObjectScript.theOpponentScript.GiveRadarXp(100);
				break;
				
			case "button_Debug_OppMoney":
				BaseObjectScript.theOpponentScript.GiveMoney(100);
				break;
				
			case "button_Debug_PlayerDef":
				BaseObjectScript.thePlayerScript.GiveRadarXp(100);
				break;
				
			default:
				// Unknown names go to the parent class handler, whose result decides which sound
				// plays.
				consumedClick = base.ComputeClickableActivation(obj);
				break;
		}
		
		// A consumed click plays the click sound; anything else plays the error sound.
		if(consumedClick)
			PlayButtonClickSound();
		else
			BaseObjectScript.theMainScript.PlayThisSound(SoundManager.SoundTypes.ERROR, true);
			
		return consumedClick;
	}

	//Hover rollover for Text objects
	public override void ActivateHover(GameObject obj, bool enabled) {
		// Every object currently gets the parent class hover behaviour.
		switch (obj.name) {
			default: base.ActivateHover(obj, enabled); break;
		}
	}

	/// <summary>
	/// The label shows the main script's difficulty name above the word DIFFICULTY.
	/// </summary>
	public void SetDifficultyButtonText(Clickable button) {
		string diffLevel = BaseObjectScript.theMainScript.GetDifficultyStringName() + "\nDIFFICULTY";
		button.associatedTextScript.InstantlySetAndShowText(diffLevel);
	}
	
	/// <summary>
	/// Volume from 0 to 1 is shown as a rounded percentage, for example 0.333 gives "Music: 33%".
	/// </summary>
	public void SetMusicButtonText(Clickable button) {
		string buttonString = "";
		if (BaseObjectScript.theMainScript.GetMusicEnabled()) {
			buttonString = "Music: "+ Mathf.RoundToInt(100 * BaseObjectScript.theMainScript.GetMusicVolume()) +"%";
		} else {
			buttonString = "Music: Off";
		}
		button.associatedTextScript.InstantlySetAndShowText(buttonString);
	}
	
	/// <summary>
	/// Same labelling as the music button, but for sound volume and the sound toggle.
	/// </summary>
	public void SetSoundButtonText(Clickable button) {
		string buttonString = "";
		if (BaseObjectScript.theMainScript.GetSoundEnabled()) {
			buttonString = "Sound: "+ Mathf.RoundToInt(100 * BaseObjectScript.theMainScript.GetSoundVolume()) +"%";
		} else {
			buttonString = "Sound: Off";
		}
		button.associatedTextScript.InstantlySetAndShowText(buttonString);
	}
	
	public void RamPurchaseSuccessful(string productIdentifier) {
	}
}
