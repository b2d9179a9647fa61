using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The tile board: a grid of player and enemy tiles. The player drags through adjacent tiles of one
/// kind and lets go to complete a chain; enemy tiles count down each turn and fire at 0. Also owns
/// the tactic buttons (the skill container) and the tactics' and instant items' board effects.
/// </summary>
public class BoardScript_DR : BaseObjectScript
{
	public Clickable pauseButton;
	// The grid's top right corner; the camera fits itself to it.
	public GameObject marker_boardCorner;
	// Where the first tactic button sits; the others follow to its right.
	public GameObject marker_startingSkill;
	// A tile: a tk2dSprite on the object itself and a child "tiletext" with a tk2dTextMesh.
	public GameObject prefab_tile;
	// A tactic button: a Clickable with an icon sprite and a label.
	public GameObject prefab_skillButton;

	[HideInInspector] public bool newBoard = false;
	[HideInInspector] public bool needMissileForTutorial = false;
	[HideInInspector] public bool tutorialManagerActive = false;
	[HideInInspector] public int numEnemiesActive = 0;
	[HideInInspector] public int tilesSinceEnemySpawn = 0;
	[HideInInspector] public int turnsSinceEnemyMissileSpawn = 0;
	[HideInInspector] public int turnsSinceEnemyHealthSpawn = 0;
	[HideInInspector] public int turnsSinceEnemyMoneySpawn = 0;
	[HideInInspector] public int turnsSinceEnemyDefenseSpawn = 0;
	[HideInInspector] public int numMissilesOnBoardMax = 999;
	[HideInInspector] public int longestChainCompletedThisRound = 0;
	[HideInInspector] public int numMissilesLaunchedThisRound = 0;
	[HideInInspector] public int numTurnsTaken = 0;

	const int NUM_ROWS = 6;
	const int NUM_COLS = 6;
	const int MIN_CHAIN_LENGTH = 3;
	const int NUM_SKILL_SLOTS = 5;
	const float SKILL_BUTTON_SPACING = 1.3f;
	// Flight time and delay of the effects a chain or an enemy tile sends.
	const float FX_TIME = 0.5f;
	const float FX_DELAY = 0.1f;

	int tileMode = TileModes.Normal;
	float tileWidth = 1.1f;

	tk2dSprite[,] tileSprites;
	tk2dTextMesh[,] tileTexts;
	int[,] tileTypes = new int[NUM_ROWS, NUM_COLS];
	int[,] tilePotencies = new int[NUM_ROWS, NUM_COLS];
	int[,] tileLifetimes = new int[NUM_ROWS, NUM_COLS];

	// The chain being dragged, as row * NUM_COLS + column.
	List<int> chain = new List<int>();
	bool pressActive = false;
	int lastCell = -1;

	bool boardShown = false;
	bool tilesFaded = false;
	bool tilesFading = false;
	// Raised by every fade call, so a delayed fade from before does nothing.
	int fadeNum = 0;
	// When the last chain's missiles reach the opponent.
	float chainHitTime = 0;

	// The grenade or tank waiting for its target tile, or 0.
	int pendingDestroySkill = 0;

	Clickable[] skillButtons;
	tk2dSprite[] skillIcons;
	bool skillsShown = false;
	int currentPulsingSkill = -1;

	bool tutorialDragTipShown = false;
	bool tutorialMissilesSetUp = false;
	bool tutorialEnemyTipShown = false;

	public bool IsTileModeCard() { return tileMode == TileModes.Card; }
	public void SetTileMode(int mode) { tileMode = mode; }
	public float GetTileWidth() { return tileWidth; }
	public int GetInstantUseItemType() { return Random.Range(ItemType.ATTACK_POTION, ItemType.HAND_GRENADE + 1); }

	/// <summary>
	/// Locked while a turn runs or the tiles are fading.
	/// </summary>
	public bool GetTilesLocked()
	{
		return theObjectsControllerScript.IsAdvanceTurnActive() || tilesFading;
	}

	protected override void Start()
	{
		base.Start();
		tileSprites = new tk2dSprite[NUM_ROWS, NUM_COLS];
		tileTexts = new tk2dTextMesh[NUM_ROWS, NUM_COLS];
		for (int r = 0; r < NUM_ROWS; r++)
		{
			for (int c = 0; c < NUM_COLS; c++)
			{
				GameObject tile = Instantiate(prefab_tile) as GameObject;
				tile.name = "tile_" + r + "_" + c;
				tile.transform.parent = transform;
				tile.transform.position = GetTilePosition(r, c);
				tileSprites[r, c] = tile.GetComponent<tk2dSprite>();
				tileTexts[r, c] = tile.GetComponentInChildren<tk2dTextMesh>();
			}
		}
		SetTilesVisible(false);

		skillButtons = new Clickable[NUM_SKILL_SLOTS];
		skillIcons = new tk2dSprite[NUM_SKILL_SLOTS];
		for (int i = 0; i < NUM_SKILL_SLOTS; i++)
		{
			// The buttons have no parent: a click the HUD refuses is then not passed on to a
			// parent, which would play the fail sound a second time.
			GameObject button = Instantiate(prefab_skillButton) as GameObject;
			button.name = "button_Skill_slot" + i;
			button.transform.position = marker_startingSkill.transform.position + new Vector3(i * SKILL_BUTTON_SPACING, 0, 0);
			skillButtons[i] = button.GetComponent<Clickable>();
			skillIcons[i] = skillButtons[i].sprite;
		}
	}

	#region Board building
	/// <summary>
	/// A new board for the level that is starting: its counters cleared, every tile new, and on an
	/// enemy's last level a mega missile.
	/// </summary>
	public override void ResetObject()
	{
		base.ResetObject();
		newBoard = true;
		numEnemiesActive = 0;
		tilesSinceEnemySpawn = 0;
		turnsSinceEnemyMissileSpawn = 0;
		turnsSinceEnemyHealthSpawn = 0;
		turnsSinceEnemyMoneySpawn = 0;
		turnsSinceEnemyDefenseSpawn = 0;
		longestChainCompletedThisRound = 0;
		numMissilesLaunchedThisRound = 0;
		numTurnsTaken = 0;
		chainHitTime = 0;
		pendingDestroySkill = 0;
		ClearChain();

		tutorialManagerActive = (theHudScript.GetCurrentLevelNum() == 1);
		needMissileForTutorial = false;
		tutorialDragTipShown = false;
		tutorialMissilesSetUp = false;
		tutorialEnemyTipShown = false;

		for (int r = 0; r < NUM_ROWS; r++)
		{
			for (int c = 0; c < NUM_COLS; c++)
			{
				SpawnTile(r, c);
			}
		}
		newBoard = false;

		if (theHudScript.IsFinalLevelForEnemy())
		{
			AddMegaMissile();
		}

		fadeNum++;
		tilesFading = false;
		tilesFaded = false;
		boardShown = true;
		SetTilesVisible(true);
		ScrubTileText();
		SetupSkillButtons();
	}

	/// <summary>
	/// A new tile: the enemy tile the opponent asks for, else a random player tile.
	/// </summary>
	void SpawnTile(int r, int c)
	{
		int numEnemiesBefore = numEnemiesActive;
		int enemyType = theOpponentScript.GetEnemyTileType();
		if (enemyType <= TileType.NONE)
		{
			SetTile(r, c, GetRandomPlayerTileType(), 0, 0);
			return;
		}

		// The opponent's full money or radar meter spawns its tile without counting it.
		if (numEnemiesActive == numEnemiesBefore)
		{
			numEnemiesActive++;
			if (enemyType == TileType.HIDDEN_ENEMY)
			{
				theOpponentScript.GiveRadarXp(-theOpponentScript.xp_radars);
				theHudScript.ShowEnemyDefensivePowerupBanner();
			}
			else
			{
				theOpponentScript.GiveMoney(-theOpponentScript.GetMoney());
				theHudScript.ShowEnemyOffensivePowerupBanner();
			}
		}

		int lifetime = theOpponentScript.GetTileLifetime(enemyType);
		// The enemy radar tile heals, so it takes the enemy health tile's potency.
		int potencyType = (enemyType == TileType.HIDDEN_ENEMY) ? TileType.VISIBLE_ENEMY_4 : enemyType;
		SetTile(r, c, enemyType, theOpponentScript.GetModifiedPotencyForEnemyType(potencyType, lifetime), lifetime);
	}

	/// <summary>
	/// One of the four player tiles; no missile once the board holds its most.
	/// </summary>
	int GetRandomPlayerTileType()
	{
		int theType = Random.Range(TileType.MISSILE, TileType.MONEY + 1);
		if (theType == TileType.MISSILE && FindCells((r, c) => GetChainType(r, c) == TileType.MISSILE).Count >= numMissilesOnBoardMax)
		{
			theType = Random.Range(TileType.HEALTH, TileType.MONEY + 1);
		}
		return theType;
	}

	/// <summary>
	/// A missile that lives as many turns as the opponent says, in place of a random player tile.
	/// </summary>
	void AddMegaMissile()
	{
		int cell;
		do
		{
			cell = Random.Range(0, NUM_ROWS * NUM_COLS);
		} while (IsEnemyTile(cell / NUM_COLS, cell % NUM_COLS));

		int lifetime = theOpponentScript.GetSuperMissileLifetime();
		SetTile(cell / NUM_COLS, cell % NUM_COLS, TileType.VISIBLE_ENEMY_3,
			theOpponentScript.GetModifiedPotencyForEnemyType(TileType.VISIBLE_ENEMY_3, lifetime), lifetime);
		numEnemiesActive++;
		theHudScript.ShowMegaMissileBanner();
	}

	void SetTile(int r, int c, int theType, int potency, int lifetime)
	{
		tileTypes[r, c] = theType;
		tilePotencies[r, c] = potency;
		tileLifetimes[r, c] = lifetime;
	}
	#endregion

	#region Tiles
	Vector3 GetTilePosition(int r, int c)
	{
		Vector3 corner = marker_boardCorner.transform.position;
		return new Vector3(corner.x - (NUM_COLS - c - 0.5f) * tileWidth, corner.y - (r + 0.5f) * tileWidth, transform.position.z);
	}

	/// <summary>
	/// The cell under a world point as row * NUM_COLS + column, or -1 off the board.
	/// </summary>
	int GetCellAt(Vector3 point)
	{
		Vector3 corner = marker_boardCorner.transform.position;
		int c = Mathf.FloorToInt((point.x - (corner.x - NUM_COLS * tileWidth)) / tileWidth);
		int r = Mathf.FloorToInt((corner.y - point.y) / tileWidth);
		if (r < 0 || r >= NUM_ROWS || c < 0 || c >= NUM_COLS)
		{
			return -1;
		}
		return r * NUM_COLS + c;
	}

	bool IsEnemyTile(int r, int c)
	{
		return tileTypes[r, c] >= TileType.VISIBLE_ENEMY_1 && tileTypes[r, c] <= TileType.HIDDEN_ENEMY;
	}

	/// <summary>
	/// The kind a tile chains as: grenades chain as missiles; enemy tiles do not chain (0).
	/// </summary>
	int GetChainType(int r, int c)
	{
		int theType = tileTypes[r, c];
		if (theType == TileType.SUBSTITUTE_MISSILE)
		{
			return TileType.MISSILE;
		}
		return (theType >= TileType.MISSILE && theType <= TileType.MONEY) ? theType : TileType.NONE;
	}

	/// <summary>
	/// The cells, as row * NUM_COLS + column, whose tile passes the test.
	/// </summary>
	List<int> FindCells(System.Func<int, int, bool> matches)
	{
		List<int> cells = new List<int>();
		for (int r = 0; r < NUM_ROWS; r++)
		{
			for (int c = 0; c < NUM_COLS; c++)
			{
				if (matches(r, c)) cells.Add(r * NUM_COLS + c);
			}
		}
		return cells;
	}

	/// <summary>
	/// Shows every tile's sprite, and on enemy tiles their potency over their lifetime.
	/// </summary>
	public void ScrubTileText()
	{
		for (int r = 0; r < NUM_ROWS; r++)
		{
			for (int c = 0; c < NUM_COLS; c++)
			{
				tileSprites[r, c].spriteId = miscFuncs.GetSpriteIDForTileType(tileTypes[r, c]);
				tileTexts[r, c].text = IsEnemyTile(r, c) ? tilePotencies[r, c] + "\n" + tileLifetimes[r, c] : string.Empty;
				tileTexts[r, c].Commit();
			}
		}
	}

	void SetTilesVisible(bool visible)
	{
		for (int r = 0; r < NUM_ROWS; r++)
		{
			for (int c = 0; c < NUM_COLS; c++)
			{
				tileSprites[r, c].renderer.enabled = visible;
				tileTexts[r, c].renderer.enabled = visible;
			}
		}
	}

	void SetTilesColor(Color color)
	{
		for (int r = 0; r < NUM_ROWS; r++)
		{
			for (int c = 0; c < NUM_COLS; c++)
			{
				tileSprites[r, c].color = color;
			}
		}
	}

	/// <summary>
	/// Fades the tiles out after the delay. With hideUntilFadedIn they stay hidden, and take no
	/// input, until FadeTilesIn; without it they only dim for a moment, as when a hit lands.
	/// </summary>
	public void FadeTilesOut(float delay, int unused, bool fadeTiles, bool hideUntilFadedIn)
	{
		if (!fadeTiles)
		{
			return;
		}
		fadeNum++;
		tilesFading = true;
		ClearChain();
		StartCoroutine(FadeTilesOutAfterDelay(fadeNum, delay, hideUntilFadedIn));
	}

	IEnumerator FadeTilesOutAfterDelay(int myFadeNum, float delay, bool hideUntilFadedIn)
	{
		if (delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}
		if (myFadeNum != fadeNum)
		{
			yield break;
		}
		if (hideUntilFadedIn)
		{
			tilesFaded = true;
			tilesFading = false;
			SetTilesVisible(false);
			yield break;
		}
		SetTilesColor(Color.gray);
		yield return new WaitForSeconds(0.3f);
		if (myFadeNum == fadeNum)
		{
			SetTilesColor(Color.white);
			tilesFading = false;
		}
	}

	public void FadeTilesIn()
	{
		fadeNum++;
		tilesFading = false;
		tilesFaded = false;
		SetTilesColor(Color.white);
		SetTilesVisible(boardShown);
	}

	public void HideBoard(bool a, bool b)
	{
		boardShown = false;
		ClearChain();
		SetTilesVisible(false);
	}

	public void RevealBoard(bool a)
	{
		boardShown = true;
		SetTilesVisible(!tilesFaded);
	}
	#endregion

	#region Player input and chains
	/// <summary>
	/// Called each frame while the game runs with no menu open: reads the mouse, builds the chain
	/// and completes it on release, or takes a grenade's or tank's target.
	/// </summary>
	public void BoardUpdate()
	{
		if (thePlayerScript.IsLevelOver())
		{
			return;
		}

		if (tutorialManagerActive && !tutorialDragTipShown)
		{
			tutorialDragTipShown = true;
			theHudScript.StartCoroutine(theHudScript.ShowTooltip(3, false));
		}

		if (tilesFaded || !boardShown || GetTilesLocked())
		{
			ClearChain();
			return;
		}

		Vector3 point = theCameraScript.camera.ScreenToWorldPoint(Input.mousePosition);
		int cell = GetCellAt(point);

		if (Input.GetMouseButton(0))
		{
			pressActive = true;
			if (cell >= 0)
			{
				lastCell = cell;
				if (pendingDestroySkill == 0)
				{
					AddToChain(cell);
				}
			}
			return;
		}

		if (pressActive)
		{
			if (pendingDestroySkill != 0)
			{
				if (lastCell >= 0)
				{
					DestroyTarget(lastCell / NUM_COLS, lastCell % NUM_COLS);
				}
			}
			else if (chain.Count >= MIN_CHAIN_LENGTH)
			{
				CompleteChain();
			}
			ClearChain();
		}
	}

	/// <summary>
	/// Extends the chain with a player tile of the chain's kind next to its last tile (diagonals
	/// count); moving back onto the tile before the last takes the last one off.
	/// </summary>
	void AddToChain(int cell)
	{
		int r = cell / NUM_COLS;
		int c = cell % NUM_COLS;
		if (chain.Count == 0)
		{
			if (GetChainType(r, c) != TileType.NONE)
			{
				chain.Add(cell);
			}
			return;
		}

		int last = chain[chain.Count - 1];
		if (cell == last)
		{
			return;
		}
		if (chain.Count >= 2 && cell == chain[chain.Count - 2])
		{
			chain.RemoveAt(chain.Count - 1);
			return;
		}
		int lastR = last / NUM_COLS;
		int lastC = last % NUM_COLS;
		bool adjacent = Mathf.Abs(r - lastR) <= 1 && Mathf.Abs(c - lastC) <= 1;
		if (adjacent && !chain.Contains(cell) && GetChainType(r, c) == GetChainType(lastR, lastC))
		{
			chain.Add(cell);
		}
	}

	void ClearChain()
	{
		chain.Clear();
		pressActive = false;
		lastCell = -1;
	}

	/// <summary>
	/// The chain's tiles are awarded, hit the enemy tiles next to them and are replaced; then the
	/// turn advances.
	/// </summary>
	void CompleteChain()
	{
		// A copy: the hit's fade clears the chain being dragged.
		List<int> cells = new List<int>(chain);
		int length = cells.Count;
		int last = cells[length - 1];
		int chainType = GetChainType(last / NUM_COLS, last % NUM_COLS);
		Vector3 startPos = GetTilePosition(last / NUM_COLS, last % NUM_COLS);

		if (length > longestChainCompletedThisRound)
		{
			longestChainCompletedThisRound = length;
		}
		AwardTiles(chainType, length, startPos);

		// Each chain tile hits every enemy tile next to it with the chain's length.
		int damage = length;
		if (thePlayerScript.IsModActive(ItemType.MOD_DAMAGE_BONUS))
		{
			damage += miscFuncs.GetModPower(ItemType.MOD_DAMAGE_BONUS);
		}
		int numCleared = 0;
		foreach (int cell in cells)
		{
			int r = cell / NUM_COLS;
			int c = cell % NUM_COLS;
			for (int nr = r - 1; nr <= r + 1; nr++)
			{
				for (int nc = c - 1; nc <= c + 1; nc++)
				{
					if (nr >= 0 && nr < NUM_ROWS && nc >= 0 && nc < NUM_COLS && IsEnemyTile(nr, nc))
					{
						if (DamageEnemyTile(nr, nc, damage, GetTilePosition(r, c))) numCleared++;
					}
				}
			}
		}
		PayForClearedCards(numCleared);

		if (tutorialManagerActive && !tutorialMissilesSetUp)
		{
			tutorialMissilesSetUp = true;
			theOpponentScript.SetupMissilesForLevelOne();
			needMissileForTutorial = true;
		}

		foreach (int cell in cells)
		{
			SpawnTile(cell / NUM_COLS, cell % NUM_COLS);
		}

		if (tutorialManagerActive && !tutorialEnemyTipShown && FindCells((r, c) => tileTypes[r, c] == TileType.VISIBLE_ENEMY_3).Count > 0)
		{
			tutorialEnemyTipShown = true;
			needMissileForTutorial = false;
			theHudScript.StartCoroutine(theHudScript.ShowTooltip(8, false));
		}

		ScrubTileText();
		theObjectsControllerScript.StartCoroutine("AdvanceTurn");
	}

	/// <summary>
	/// What a number of collected tiles gives: missiles hit the opponent (their count, the bonus
	/// tiles and the chain-base mod), the other kinds go to the player's awards.
	/// </summary>
	void AwardTiles(int chainType, int numTiles, Vector3 startPos)
	{
		if (chainType == TileType.MISSILE)
		{
			int damage = numTiles + thePlayerScript.LaunchBonusTile(TileType.MISSILE, numTiles, FX_TIME, FX_DELAY);
			if (thePlayerScript.IsModActive(ItemType.MOD_CHAIN_BASE))
			{
				damage += miscFuncs.GetModPower(ItemType.MOD_CHAIN_BASE);
			}
			theObjectsControllerScript.AttackOpponent(startPos, TileType.MISSILE, damage, FX_TIME, FX_DELAY);
			// A moment after the hit, so a beaten opponent's LevelWon has run.
			chainHitTime = Time.time + FX_TIME + FX_DELAY + 0.1f;
			numMissilesLaunchedThisRound += numTiles;
			thePlayerScript.numNukesLaunched += numTiles;
		}
		else
		{
			thePlayerScript.GiveTileAwards(chainType, numTiles, FX_TIME, FX_DELAY);
		}
	}

	/// <summary>
	/// Lowers an enemy tile's potency; at 0 it becomes a player tile. Returns true when it was
	/// cleared.
	/// </summary>
	bool DamageEnemyTile(int r, int c, int damage, Vector3 fromPos)
	{
		theObjectsControllerScript.SpawnFX(fromPos, GetTilePosition(r, c), TileType.MISSILE, FX_TIME * 0.5f, 0);
		tilePotencies[r, c] -= damage;
		if (tilePotencies[r, c] > 0)
		{
			return false;
		}
		SetTile(r, c, GetRandomPlayerTileType(), 0, 0);
		numEnemiesActive--;
		return true;
	}

	/// <summary>
	/// On card levels every cleared enemy card pays money.
	/// </summary>
	void PayForClearedCards(int numCleared)
	{
		if (IsTileModeCard() && numCleared > 0)
		{
			thePlayerScript.GiveCardMoney(numCleared, FX_TIME, FX_DELAY);
		}
	}
	#endregion

	#region Turns
	/// <summary>
	/// The board's part of a turn, started by name from ObjectsController_DR.AdvanceTurn: counters
	/// rise, each enemy tile's lifetime falls, and a tile at 0 fires and becomes a player tile.
	/// </summary>
	public IEnumerator AdvanceTurn_Board()
	{
		// The chain's missiles land first: a beaten opponent ends the level, which stops this turn
		// before any enemy tile fires back.
		while (Time.time < chainHitTime)
		{
			yield return null;
		}

		numTurnsTaken++;
		turnsSinceEnemyMissileSpawn++;
		turnsSinceEnemyHealthSpawn++;
		turnsSinceEnemyMoneySpawn++;
		turnsSinceEnemyDefenseSpawn++;

		float delay = FX_DELAY;
		for (int r = 0; r < NUM_ROWS; r++)
		{
			for (int c = 0; c < NUM_COLS; c++)
			{
				if (!IsEnemyTile(r, c))
				{
					continue;
				}
				tileLifetimes[r, c]--;
				if (tileLifetimes[r, c] <= 0)
				{
					FireEnemyTile(r, c, delay);
					delay += FX_DELAY;
					SetTile(r, c, GetRandomPlayerTileType(), 0, 0);
					numEnemiesActive--;
				}
			}
		}
		ScrubTileText();

		// The turn lasts until the fired tiles' effects have landed.
		if (delay > FX_DELAY)
		{
			yield return new WaitForSeconds(delay + FX_TIME);
		}
	}

	void FireEnemyTile(int r, int c, float delay)
	{
		Vector3 pos = GetTilePosition(r, c);
		int potency = tilePotencies[r, c];
		switch (tileTypes[r, c])
		{
			case TileType.VISIBLE_ENEMY_3:
				theObjectsControllerScript.AttackPlayer(pos, TileType.MISSILE, potency, FX_TIME, delay);
				break;
			case TileType.VISIBLE_ENEMY_4:
			case TileType.HIDDEN_ENEMY:
				theObjectsControllerScript.HealOpponent(pos, TileType.HEALTH, potency, FX_TIME, delay);
				break;
			case TileType.VISIBLE_ENEMY_1:
				theObjectsControllerScript.OpponentDefenseActivated(pos, potency, FX_TIME, delay);
				break;
			case TileType.VISIBLE_ENEMY_2:
				theObjectsControllerScript.OpponentMoneyActivated(pos, potency, FX_TIME, delay);
				break;
		}
	}

	/// <summary>
	/// After the player's part of the turn: a full radar meter opens the instant item window, and
	/// on card levels no cards left to come and none on the board wins.
	/// </summary>
	public void AdvanceTurn_Board_PostPlayer()
	{
		if (thePlayerScript.IsRadarXpFull())
		{
			theHudScript.StartCoroutine(theHudScript.ComputeUpgrades());
		}
		if (IsTileModeCard() && theOpponentScript.numEnemyCardTiles <= 0 && FindCells(IsEnemyTile).Count == 0)
		{
			thePlayerScript.LevelWon();
		}
	}

	public void LevelFinished()
	{
		ClearChain();
		pendingDestroySkill = 0;
		HideSkillContainer();
	}

	public void DoLevelEndTasks()
	{
		StopCoroutine("AdvanceTurn_Board");
		ClearChain();
		pendingDestroySkill = 0;
	}
	#endregion

	#region Tactics
	/// <summary>
	/// One button per equipped tactic, showing its icon, name and cost.
	/// </summary>
	void SetupSkillButtons()
	{
		for (int i = 0; i < NUM_SKILL_SLOTS; i++)
		{
			int skill = thePlayerScript.GetActiveSkill(i);
			if (skill > 0)
			{
				skillIcons[i].spriteId = miscFuncs.GetSpriteIDForSkillType(skill);
				skillButtons[i].associatedTextScript.InstantlySetAndShowText(miscFuncs.GetSkillName(skill) + "\n$" + GetSkillCost(skill));
			}
		}
		currentPulsingSkill = -1;
		ScrubSkills();
	}

	int GetSkillCost(int skill)
	{
		return miscFuncs.GetModifiedSkillUsageCost(skill, thePlayerScript.GetModLevel(ItemType.MOD_SUBSIDY));
	}

	bool IsSkillAffordable(int skill)
	{
		return thePlayerScript.GetMoney() >= GetSkillCost(skill);
	}

	public void HideSkillContainer()
	{
		skillsShown = false;
		foreach (Clickable button in skillButtons)
		{
			button.SetActiveAndVisible(false);
		}
	}

	public void RevealSkillContainer()
	{
		skillsShown = true;
		for (int i = 0; i < NUM_SKILL_SLOTS; i++)
		{
			skillButtons[i].SetActiveAndVisible(thePlayerScript.GetActiveSkill(i) > 0);
		}
		ScrubSkills();
	}

	/// <summary>
	/// Tactics the player's money can't pay for are greyed.
	/// </summary>
	public void ScrubSkills()
	{
		for (int i = 0; i < NUM_SKILL_SLOTS; i++)
		{
			int skill = thePlayerScript.GetActiveSkill(i);
			if (skill > 0)
			{
				skillIcons[i].color = IsSkillAffordable(skill) ? Color.white : Color.gray;
			}
		}
	}

	/// <summary>
	/// Pulses the next tactic the player can pay for, every half second while the buttons show.
	/// </summary>
	public void IncrementCurrentPulsingSkill()
	{
		if (!skillsShown)
		{
			return;
		}
		for (int i = 1; i <= NUM_SKILL_SLOTS; i++)
		{
			int slot = (currentPulsingSkill + i) % NUM_SKILL_SLOTS;
			int skill = thePlayerScript.GetActiveSkill(slot);
			if (skill > 0 && IsSkillAffordable(skill))
			{
				currentPulsingSkill = slot;
				iTween.PunchScale(skillIcons[slot].gameObject, new Vector3(0.2f, 0.2f, 0), 0.4f);
				return;
			}
		}
		currentPulsingSkill = -1;
	}

	/// <summary>
	/// A click on a tactic button: an affordable tactic, on the player's turn, is paid and used
	/// (the grenade and tank first open their target window and are paid when used). Returns
	/// false for other objects and refused clicks, which get the HUD's fail sound.
	/// </summary>
	public bool ComputeSkillButton(GameObject obj)
	{
		int slot = -1;
		for (int i = 0; i < NUM_SKILL_SLOTS; i++)
		{
			if (skillButtons[i].gameObject == obj) slot = i;
		}
		if (slot < 0)
		{
			return false;
		}
		int skill = thePlayerScript.GetActiveSkill(slot);
		if (skill <= 0 || thePlayerScript.IsLevelOver() || GetTilesLocked() || tilesFaded || pendingDestroySkill != 0
			|| !IsSkillAffordable(skill))
		{
			return false;
		}

		Vector3 pos = obj.transform.position;
		int power = miscFuncs.GetSkillPower(skill);
		switch (skill)
		{
			case ItemType.SKILL_GRENADE:
				pendingDestroySkill = skill;
				HideSkillContainer();
				theHudScript.TriggerDestroy3x3Window();
				return true;
			case ItemType.SKILL_TANK:
				pendingDestroySkill = skill;
				HideSkillContainer();
				theHudScript.TriggerDestroyRowWindow();
				return true;
		}

		PayForSkill(skill);
		switch (skill)
		{
			case ItemType.SKILL_BOMBER:
				StartCoroutine(LaunchDirectDamageTactic(true, power, pos));
				break;
			case ItemType.SKILL_MISSILE_EXTRACT:
				ExtractTiles(TileType.MISSILE, TileType.VISIBLE_ENEMY_3, power, pos);
				break;
			case ItemType.SKILL_HEALTH_EXTRACT:
				ExtractTiles(TileType.HEALTH, TileType.VISIBLE_ENEMY_4, power, pos);
				break;
			case ItemType.SKILL_RADAR_EXTRACT:
				ExtractTiles(TileType.RADAR, TileType.HIDDEN_ENEMY, power, pos);
				break;
			case ItemType.SKILL_MONEY_EXTRACT:
				ExtractTiles(TileType.MONEY, TileType.VISIBLE_ENEMY_2, power, pos);
				break;
			case ItemType.SKILL_PEACE:
				StartCoroutine(DamageEnemyTiles(pos, power));
				break;
			case ItemType.SKILL_RADAR_TO_HEALTH:
				ConvertTiles(TileType.RADAR, TileType.HEALTH);
				break;
			case ItemType.SKILL_MONEY_TO_MISSILES:
				ConvertTiles(TileType.MONEY, TileType.MISSILE);
				break;
			case ItemType.SKILL_RANDOM_MISSILES:
				ConvertRandomTilesToMissiles(6);
				break;
			case ItemType.SKILL_BIO_WARFARE:
				theOpponentScript.ActivateBiohazard(pos);
				break;
			case ItemType.SKILL_NUKE:
				NukeBoard();
				break;
		}
		ScrubTileText();
		return true;
	}

	void PayForSkill(int skill)
	{
		thePlayerScript.GiveMoney(-GetSkillCost(skill));
		thePlayerScript.numTacticsUsed++;
	}

	/// <summary>
	/// The destroy window's target: the grenade's 3x3 around the tile or the tank's row. Enemy
	/// tiles there take the tactic's power, the other tiles are destroyed and replaced.
	/// </summary>
	void DestroyTarget(int row, int col)
	{
		int skill = pendingDestroySkill;
		pendingDestroySkill = 0;
		PayForSkill(skill);
		int power = miscFuncs.GetSkillPower(skill);
		Vector3 pos = GetTilePosition(row, col);

		int numCleared = 0;
		for (int r = 0; r < NUM_ROWS; r++)
		{
			for (int c = 0; c < NUM_COLS; c++)
			{
				bool hit = (skill == ItemType.SKILL_GRENADE) ? (Mathf.Abs(r - row) <= 1 && Mathf.Abs(c - col) <= 1) : (r == row);
				if (!hit)
				{
					continue;
				}
				if (IsEnemyTile(r, c))
				{
					if (DamageEnemyTile(r, c, power, pos)) numCleared++;
				}
				else
				{
					SpawnTile(r, c);
				}
			}
		}
		PayForClearedCards(numCleared);
		ScrubTileText();
		theHudScript.CloseDestroyWindow();
	}

	public void CancelDestroyAction()
	{
		pendingDestroySkill = 0;
	}

	/// <summary>
	/// Collects every tile of the kind as one chain (no turn passes), then hits the matching enemy
	/// tiles with the power.
	/// </summary>
	void ExtractTiles(int chainType, int enemyType, int power, Vector3 pos)
	{
		List<int> cells = FindCells((r, c) => GetChainType(r, c) == chainType);
		if (cells.Count > 0)
		{
			AwardTiles(chainType, cells.Count, pos);
		}
		foreach (int cell in cells)
		{
			SpawnTile(cell / NUM_COLS, cell % NUM_COLS);
		}

		int numCleared = 0;
		for (int r = 0; r < NUM_ROWS; r++)
		{
			for (int c = 0; c < NUM_COLS; c++)
			{
				if (tileTypes[r, c] == enemyType && DamageEnemyTile(r, c, power, pos)) numCleared++;
			}
		}
		PayForClearedCards(numCleared);
	}

	void ConvertTiles(int fromType, int toType)
	{
		for (int r = 0; r < NUM_ROWS; r++)
		{
			for (int c = 0; c < NUM_COLS; c++)
			{
				if (tileTypes[r, c] == fromType) tileTypes[r, c] = toType;
			}
		}
	}

	/// <summary>
	/// Up to that many of the player's other tiles, picked at random, become missiles.
	/// </summary>
	void ConvertRandomTilesToMissiles(int numTiles)
	{
		List<int> cells = FindCells((r, c) => GetChainType(r, c) > TileType.MISSILE);
		for (int i = 0; i < numTiles && cells.Count > 0; i++)
		{
			int pick = Random.Range(0, cells.Count);
			tileTypes[cells[pick] / NUM_COLS, cells[pick] % NUM_COLS] = TileType.MISSILE;
			cells.RemoveAt(pick);
		}
	}

	/// <summary>
	/// A new board of player tiles only.
	/// </summary>
	void NukeBoard()
	{
		for (int r = 0; r < NUM_ROWS; r++)
		{
			for (int c = 0; c < NUM_COLS; c++)
			{
				SetTile(r, c, GetRandomPlayerTileType(), 0, 0);
			}
		}
		numEnemiesActive = 0;
	}
	#endregion

	#region Tactics and instant items
	/// <summary>
	/// Damages the opponent directly. From a tactic the effect flies through the screen's centre;
	/// from an item it flies straight.
	/// </summary>
	public IEnumerator LaunchDirectDamageTactic(bool fromTactic, int power, Vector3 startPos)
	{
		Vector3 targetPos = theOpponentScript.marker_mainTargetPos.transform.position;
		float time = FX_TIME;
		if (fromTactic)
		{
			theObjectsControllerScript.SpawnSkillActivationFX(startPos, targetPos, TileType.MISSILE, FX_TIME, FX_TIME, 0.2f);
			time = FX_TIME * 2 + 0.2f;
		}
		else
		{
			theObjectsControllerScript.SpawnFX(startPos, targetPos, TileType.MISSILE, FX_TIME, FX_DELAY);
		}
		theObjectsControllerScript.AttackOpponent(power, time, FX_DELAY);
		yield return new WaitForSeconds(time + FX_DELAY);
	}

	/// <summary>
	/// Every enemy tile on the board takes the power; those at 0 are cleared.
	/// </summary>
	public IEnumerator DamageEnemyTiles(Vector3 startPos, int power)
	{
		int numCleared = 0;
		for (int r = 0; r < NUM_ROWS; r++)
		{
			for (int c = 0; c < NUM_COLS; c++)
			{
				if (IsEnemyTile(r, c) && DamageEnemyTile(r, c, power, startPos)) numCleared++;
			}
		}
		PayForClearedCards(numCleared);
		ScrubTileText();
		yield break;
	}

	/// <summary>
	/// The top row's player tiles become grenades, which chain as missiles; enemy tiles stay.
	/// </summary>
	public IEnumerator ChangeTopRowToGrenades(Vector3 startPos)
	{
		for (int c = 0; c < NUM_COLS; c++)
		{
			if (!IsEnemyTile(0, c))
			{
				theObjectsControllerScript.SpawnFX(startPos, GetTilePosition(0, c), TileType.MISSILE, FX_TIME, 0);
				SetTile(0, c, TileType.SUBSTITUTE_MISSILE, 0, 0);
			}
		}
		ScrubTileText();
		yield break;
	}
	#endregion
}
