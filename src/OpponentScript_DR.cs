/*
 * Configures the opponent for each level and decides which enemy tiles spawn, and how strong they
 * are. ResetObject runs SetLevelStats, which picks the tile mode, fills the per-tile-type stat
 * arrays through SetDefaultTileStats and SetMinMaxValues, and sets the maximum health. The board
 * then calls GetEnemyTileType to choose a spawn, GetTileLifetime to roll its lifetime and
 * GetModifiedPotencyForEnemyType to roll its strength. Spawn pacing shares counters with the board
 * script: active enemies, tiles since the last spawn, and turns since each type last spawned. In
 * card mode a counter of remaining enemy tiles replaces the health meter on screen.
 */
using System.Collections;
using UnityEngine;

public class OpponentScript_DR : CompetitorScript
{
	/// <summary>
	/// Counter sprite and text shown only in card tile mode; UpdateCardText shows and hides them.
	/// </summary>
	public tk2dSprite cardCounterSprite;
	public tk2dTextMesh cardCounterText;
	
	// stats
	int[] base_min, base_max, power_min, power_max, lifetime_min, lifetime_max;
	/// <summary>
	/// Per-tile-type spawn chance. GetEnemyTileType compares a roll against 1 minus this value, so
	/// 0.25 needs a roll above 0.75, and 0 never spawns that type.
	/// </summary>
	float[] spawnChance;
	/// <summary>
	/// Enemy tiles still allowed in card mode. GetEnemyTileType decrements it on each spawn and
	/// returns NONE once it reaches zero; the default of 99 applies outside the card levels.
	/// </summary>
	[HideInInspector]
	public int numEnemyCardTiles = 99;
	/// <summary>
	/// Cap on active enemies while the board is new; GetEnemyTileType returns NONE at or above it.
	/// </summary>
	[HideInInspector]
	public int maxStartingEnemyTiles = 2;
	/// <summary>
	/// Cap on active enemies for any ordinary spawn roll.
	/// </summary>
	[HideInInspector]
	public int maxEnemyTiles = 4;
	/// <summary>
	/// Multiplies every modified potency. It starts at 1 and grows by 0.0075 each turn, so after 40
	/// turns it is 1.3; ResetObject returns it to 1.
	/// </summary>
	float increasingDifficultyForTurnsModifier = 1;

	/// <summary>
	/// The arrays are allocated here so they exist before Start calls SetDefaultTileStats.
	/// </summary>
	void Awake()
	{
		// Size 17 must stay larger than every TileType index used with these arrays.
		base_min = new int[17];
		base_max = new int[17];
		power_min = new int[17];
		power_max = new int[17];
		lifetime_min = new int[17];
		lifetime_max = new int[17];
		spawnChance = new float[17];
	}

	/// <summary>
	/// Sets the tile stats for the current level and tints the border and counter with the
	/// VISIBLE_ENEMY_3 colour. The counter objects are switched on to be recoloured, then hidden
	/// until UpdateCardText shows them.
	/// </summary>
	protected override void Start()
	{
		base.Start();

		SetDefaultTileStats();

		borderSprite.color = BaseObjectScript.miscFuncs.GetColorForTileType(TileType.VISIBLE_ENEMY_3);

		// counter/text
		cardCounterSprite.gameObject.active = true;
		cardCounterText.gameObject.active = true;

		cardCounterSprite.color = BaseObjectScript.miscFuncs.GetColorForTileType(TileType.VISIBLE_ENEMY_3);
		cardCounterText.color = Color.white;
		cardCounterText.color2 = Color.white;
		
		cardCounterSprite.gameObject.active = false;
		cardCounterText.gameObject.active = false;
	}

	/// <summary>
	/// Checked only while the main loop is running. Each update in that state with health at zero
	/// or below reports the level as won to the player script.
	/// </summary>
	public override void MyUpdate()
	{
		base.MyUpdate();

		if (BaseObjectScript.theMainScript.gameState != (int)MainScript_DR.LOOP.RUNNING)
		{
			return;
		}
		
		if (health <= 0)
		{
			BaseObjectScript.thePlayerScript.LevelWon();
		}
	}
	
	/// <summary>
	/// The base turn coroutine finishes before the potency growth is applied, for example 1.15
	/// after 20 turns.
	/// </summary>
	public override IEnumerator AdvanceTurn()
	{
		yield return StartCoroutine(base.AdvanceTurn());
		
		increasingDifficultyForTurnsModifier += 0.0075f;
		yield return null;
	}
	
	/// <summary>
	/// Returns the base class result unchanged; the globe effects are the only addition.
	/// </summary>
	public override bool Damage(int damage, int damageType)
	{
		bool didDamage = base.Damage(damage, damageType);

		if (didDamage)
		{
			// The globe effects play only when the hit was applied. The punch is added only when
			// the damage is an attack, which all pass Redline.
			BaseObjectScript.theObjectsControllerScript.theGlobeObj.ActivateWhiteFx(damage);
			
			if (damageType == (int)FxScript_DR.FxType.Redline)
			{
				BaseObjectScript.theObjectsControllerScript.theGlobeObj.PunchScale(damage);
			}
		}

		return didDamage;
	}
	
	/// <summary>
	/// Marks the opponent dead after the base kill logic has run.
	/// </summary>
	protected override void Kill(int damageType)
	{
		base.Kill(damageType);

		if (!isDead)
		{
			isDead = true;
		}
	}
	
	/// <summary>
	/// SetLevelStats must run first, because it sets the tile mode and healthMax that the following
	/// lines and UpdateCardText read. The card count is reset per level, for example 16 on level
	/// 21.
	/// </summary>
	public override void ResetObject()
	{
		base.ResetObject();
		
		SetLevelStats();
		
		health = healthMax;
		numEnemyCardTiles = GetNumEnemyCardTilesForThisLevel();
		portraitSprite.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForEnemyType(BaseObjectScript.theHudScript.GetCurrentEnemyNum());
		
		UpdateMoneyText();
		UpdateRadarText();
		UpdateCardText();
		
		increasingDifficultyForTurnsModifier = 1;
	}

	/// <summary>
	/// Levels 5, 13, 21, 29 and 37 (every eighth level from 5) play in card mode; every other level
	/// uses normal mode.
	/// </summary>
	void ActivateTileMode()
	{
		int tileMode = TileModes.Normal;
		
		switch (BaseObjectScript.theHudScript.GetCurrentLevelNum())
		{
			case 5:
			case 13:
			case 21:
			case 29:
			case 37:
				tileMode = TileModes.Card;
				break;
			default:
				break;
		}
		BaseObjectScript.theBoardScript.SetTileMode(tileMode);
	}
	
	/// <summary>
	/// Matches the card levels above. Level 5 gets 8 enemy tiles, level 13 gets 12, level 21 gets
	/// 16, and levels 29 and 37 get 20; other levels keep 99.
	/// </summary>
	int GetNumEnemyCardTilesForThisLevel()
	{
		int numCardTiles = 99;
		
		switch (BaseObjectScript.theHudScript.GetCurrentLevelNum())
		{
			case 5:
				numCardTiles = 8;
				break;
			case 13:
				numCardTiles = 12;
				break;
			case 21:
				numCardTiles = 16;
				break;
			case 29:
				numCardTiles = 20;
				break;
			case 37:
				numCardTiles = 20;
				break;
			default:
				break;
		}
		
		return numCardTiles;
	}
	
	/// <summary>
	/// Inside this method the int locals named base_min, power_min and so on hide the array fields
	/// of the same names, and the arrays are written only through SetMinMaxValues. Levels fall into
	/// bands that set the spawn caps and the ranges per type. Level 6 gives VISIBLE_ENEMY_3 a base
	/// of 20 to 22 and power of 2 to 4. Lifetime depends on IsTileModeCard, so the tile mode should
	/// already be set.
	/// </summary>
	void SetDefaultTileStats()
	{
		int theLevel = BaseObjectScript.theHudScript.GetCurrentLevelNum();
		
		// limit num missiles
		BaseObjectScript.theBoardScript.numMissilesOnBoardMax = 999;
		// Level 1 limits the board to 9 missiles; every other level allows 999.
		if (theLevel == 1)
		{
			BaseObjectScript.theBoardScript.numMissilesOnBoardMax = 9;
		}
		
		int base_min = 0;
		int base_max = 0;
		int power_min = 0;
		int power_max = 0;
		int lifetime_min = 0;
		int lifetime_max = 0;
		
		if (theLevel == 1)
		{
			maxStartingEnemyTiles = 1;
			maxEnemyTiles = 2;
			
			lifetime_min = 5;
			lifetime_max = 5;
			
			base_min = 7;
			base_max = 9;
			power_min = 0;
			power_max = 0;
			SetMinMaxValues(TileType.VISIBLE_ENEMY_3, base_min, base_max, power_min, power_max, lifetime_min, lifetime_max, .25f);
			
			SetMinMaxValues(TileType.VISIBLE_ENEMY_4, 0, 0, 0, 0, 0, 0, 0);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_1, 0, 0, 0, 0, 0, 0, 0);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_2, 0, 0, 0, 0, 0, 0, 0);
		}
		else if (theLevel >= 2 && theLevel <= 3)
		{
			maxStartingEnemyTiles = 2;
			maxEnemyTiles = 3;
			
			if (BaseObjectScript.theBoardScript.IsTileModeCard() == true)
			{
				lifetime_min = 5;
				lifetime_max = 6;
			}
			else
			{
				lifetime_min = 3;
				lifetime_max = 5;
			}
			base_min = 2 + theLevel * 2;
			base_max = base_min + 1;
			power_min = 1;
			power_max = power_min + 2;
			SetMinMaxValues(TileType.VISIBLE_ENEMY_3, base_min, base_max, power_min, power_max, lifetime_min, lifetime_max, .25f);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_4, 0, 0, 0, 0, 0, 0, 0);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_1, 0, 0, 0, 0, 0, 0, 0);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_2, 0, 0, 0, 0, 0, 0, 0);
		}
		else if (theLevel >= 4 && theLevel <= 9)
		{
			maxStartingEnemyTiles = 2;
			maxEnemyTiles = 4;
			
			if (BaseObjectScript.theBoardScript.IsTileModeCard() == true)
			{
				lifetime_min = 4;
				lifetime_max = 5;
			}
			else
			{
				lifetime_min = 3;
				lifetime_max = 5;
			}
			base_min = 8 + theLevel * 2;
			base_max = base_min + 2;
			power_min = 2;
			power_max = power_min + 2;
			SetMinMaxValues(TileType.VISIBLE_ENEMY_3, base_min, base_max, power_min, power_max, lifetime_min, lifetime_max, .25f);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_4, 0, 0, 0, 0, 0, 0, 0);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_1, 0, 0, 0, 0, 0, 0, 0);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_2, 0, 0, 0, 0, 0, 0, 0);
		}
		else if (theLevel >= 10 && theLevel <= 17)
		{
			maxStartingEnemyTiles = 2;
			maxEnemyTiles = 4;
			
			if (BaseObjectScript.theBoardScript.IsTileModeCard() == true)
			{
				lifetime_min = 4;
				lifetime_max = 5;
			}
			else
			{
				lifetime_min = 3;
				lifetime_max = 5;
			}
			base_min = 10 + theLevel * 2;
			base_max = base_min + 2;
			power_min = 2;
			power_max = power_min + 2;
			SetMinMaxValues(TileType.VISIBLE_ENEMY_3, base_min, base_max, power_min, power_max, lifetime_min, lifetime_max, .25f);

			base_min = 2;
			base_max = base_min + 3;
			power_min = 1;
			power_max = 2;
			SetMinMaxValues(TileType.VISIBLE_ENEMY_4, base_min, base_max, power_min, power_max, lifetime_min, lifetime_max, .25f);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_1, 0, 0, 0, 0, 0, 0, 0);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_2, 0, 0, 0, 0, 0, 0, 0);
		}
		else if (theLevel >= 18 && theLevel <= 25)
		{
			maxStartingEnemyTiles = 3;
			maxEnemyTiles = 5;
			
			if (BaseObjectScript.theBoardScript.IsTileModeCard() == true)
			{
				lifetime_min = 3;
				lifetime_max = 5;
			}
			else
			{
				lifetime_min = 3;
				lifetime_max = 5;
			}
			base_min = 17 + theLevel * 2;
			base_max = base_min + 5;
			power_min = 2;
			power_max = power_min + 2;
			SetMinMaxValues(TileType.VISIBLE_ENEMY_3, base_min, base_max, power_min, power_max, lifetime_min, lifetime_max, .25f);
			// Integer division scales the missile range by two thirds. On level 20 the missile
			// base is 57 to 62, so this type gets 38 to 41.
			SetMinMaxValues(TileType.VISIBLE_ENEMY_1, base_min * 2 / 3, base_max * 2 / 3, power_min, power_max, lifetime_min, lifetime_max, .2f);

			base_min = 7 + theLevel / 5;
			base_max = base_min + 2;
			power_min = 1;
			power_max = 2;
			SetMinMaxValues(TileType.VISIBLE_ENEMY_4, base_min, base_max, power_min, power_max, lifetime_min, lifetime_max, .25f);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_2, 0, 0, 0, 0, 0, 0, 0);
			
			// Level 18 gives 8, rising by 3 per level to 26 at level 25.
			xp_radars = 5 + 3 * (theLevel - 18 + 1);
		}
		else if (theLevel >= 26 && theLevel <= 33)
		{
			maxStartingEnemyTiles = 3;
			maxEnemyTiles = 6;
			
			if (BaseObjectScript.theBoardScript.IsTileModeCard() == true)
			{
				lifetime_min = 3;
				lifetime_max = 5;
			}
			else
			{
				lifetime_min = 3;
				lifetime_max = 5;
			}
			base_min = 21 + theLevel * 2;
			base_max = base_min + 5;
			power_min = 2;
			power_max = power_min + 2;
			SetMinMaxValues(TileType.VISIBLE_ENEMY_3, base_min, base_max, power_min, power_max, lifetime_min, lifetime_max, .25f);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_1, base_min * 2 / 3, base_max * 2 / 3, power_min, power_max, lifetime_min, lifetime_max, .2f);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_2, base_min * 2 / 3, base_max * 2 / 3, power_min, power_max, lifetime_min, lifetime_max, .175f);
			
			base_min = 8 + theLevel / 5;
			base_max = base_min + 3;
			power_min = 1;
			power_max = 2;
			SetMinMaxValues(TileType.VISIBLE_ENEMY_4, base_min, base_max, power_min, power_max, lifetime_min, lifetime_max, .25f);

			// The offset still counts from level 18. Level 26 gives xp_radars 46 and money 32.
			xp_radars = 10 + 4 * (theLevel - 18 + 1);
			money = 5 + 3 * (theLevel - 18 + 1);
		}
		else
		{
			maxStartingEnemyTiles = 3;
			maxEnemyTiles = 7;
			
			if (BaseObjectScript.theBoardScript.IsTileModeCard() == true)
			{
				lifetime_min = 3;
				lifetime_max = 5;
			}
			else
			{
				lifetime_min = 3;
				lifetime_max = 5;
			}
			base_min = 25 + theLevel * 2;
			
			if (theLevel == 42)
			{
				// Level 42 raises the base by half: 109 becomes 163, so the range is 163 to 169.
				base_min += base_min / 2;
			}
			
			base_max = base_min + 6;
			power_min = 2;
			power_max = power_min + 3;
			SetMinMaxValues(TileType.VISIBLE_ENEMY_3, base_min, base_max, power_min, power_max, lifetime_min, lifetime_max, .25f);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_1, base_min * 2 / 3, base_max * 2 / 3, power_min, power_max, lifetime_min, lifetime_max, .225f);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_2, base_min * 2 / 3, base_max * 2 / 3, power_min, power_max, lifetime_min, lifetime_max, .225f);
			
			base_min = 10 + theLevel / 5;
			base_max = base_min + 3;
			power_min = 1;
			power_max = 2;
			SetMinMaxValues(TileType.VISIBLE_ENEMY_4, base_min, base_max, power_min, power_max, lifetime_min, lifetime_max, .25f);
			
			xp_radars = 25 + 3 * (theLevel - 18 + 1);
			money = 10 + 3 * (theLevel - 18 + 1);
			// Level 39 yields 91 and is capped at 90. Money reaches 85 at level 42 and so stays
			// under the cap up to that level.
			xp_radars = Mathf.Clamp(xp_radars, 0, 90);
			money = Mathf.Clamp(money, 0, 90);
		}
	}
	
	/// <summary>
	/// Level 1 has 20 health and level 2 has 30. Other levels use 35 plus 5 per two levels (integer
	/// division), plus 15 from level 26 on, and level 42 is fixed at 200. Level 7 gives 50 and
	/// level 30 gives 125. At difficulty 1 or more the result is scaled by the difficulty modifier
	/// and truncated.
	/// </summary>
	void SetMaxHealth(int levelNum)
	{
		switch (levelNum)
		{
		case 1:
			healthMax = 20;
			break;
		case 2:
			healthMax = 30;
			break;
		default:
			healthMax = 35 + 5 * (levelNum / 2);
			if (levelNum >= 26)
			{
				healthMax += 15;
			}
			if (levelNum == 42)
			{
				healthMax = 200;
			}
			break;
		}
		
		if (BaseObjectScript.theMainScript.difficulty >= 1)
		{
			healthMax = (int)(BaseObjectScript.theMainScript.GetDifficultyModifier() * healthMax);
		}
	}
	
	/// <summary>
	/// Without the HUD no level number exists, so nothing is set. ActivateTileMode runs before
	/// SetDefaultTileStats because the lifetimes depend on the tile mode.
	/// </summary>
	void SetLevelStats()
	{
		if (BaseObjectScript.theHudScript == null)
		{
			return;
		}

		ActivateTileMode();
		
		SetDefaultTileStats();
		
		SetMaxHealth(BaseObjectScript.theHudScript.GetCurrentLevelNum());
		int potencyMin = 0;
		int potencyMax = 0;
		string theString;

		switch (BaseObjectScript.theHudScript.GetCurrentLevelNum())
		{
		// Level 1 zeroes all enemy stats and both caps, overriding the level-1 values that
		// SetDefaultTileStats just wrote.
		case 1:
			maxStartingEnemyTiles = 0;
			maxEnemyTiles = 0;
			
			SetMinMaxValues(TileType.VISIBLE_ENEMY_3, 0, 0, 0, 0, 0, 0, 0);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_4, 0, 0, 0, 0, 0, 0, 0);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_1, 0, 0, 0, 0, 0, 0, 0);
			SetMinMaxValues(TileType.VISIBLE_ENEMY_2, 0, 0, 0, 0, 0, 0, 0);
			break;
		default:
			break;
		}
		
		health = healthMax;
		ComputeHealthMeter();

		// The logged potency range for each type is base plus power times lifetime, scaled by
		// difficulty. On level 6 in normal mode the missile range is 20+2*3=26 to 22+4*5=42.
		potencyMin = base_min[TileType.VISIBLE_ENEMY_3] + power_min[TileType.VISIBLE_ENEMY_3] * lifetime_min[TileType.VISIBLE_ENEMY_3];
		potencyMax = base_max[TileType.VISIBLE_ENEMY_3] + power_max[TileType.VISIBLE_ENEMY_3] * lifetime_max[TileType.VISIBLE_ENEMY_3];
		theString = "Level " + BaseObjectScript.theHudScript.GetCurrentLevelNum() + "  MISSILE: " + potencyMin * BaseObjectScript.theMainScript.GetDifficultyModifier() + "->" + potencyMax * BaseObjectScript.theMainScript.GetDifficultyModifier();

		potencyMin = base_min[TileType.VISIBLE_ENEMY_4] + power_min[TileType.VISIBLE_ENEMY_4] * lifetime_min[TileType.VISIBLE_ENEMY_4];
		potencyMax = base_max[TileType.VISIBLE_ENEMY_4] + power_max[TileType.VISIBLE_ENEMY_4] * lifetime_max[TileType.VISIBLE_ENEMY_4];
		theString = theString + "  HEALTH: " + potencyMin * BaseObjectScript.theMainScript.GetDifficultyModifier() + "->" + potencyMax * BaseObjectScript.theMainScript.GetDifficultyModifier();
		
		potencyMin = base_min[TileType.VISIBLE_ENEMY_1] + power_min[TileType.VISIBLE_ENEMY_1] * lifetime_min[TileType.VISIBLE_ENEMY_1];
		potencyMax = base_max[TileType.VISIBLE_ENEMY_1] + power_max[TileType.VISIBLE_ENEMY_1] * lifetime_max[TileType.VISIBLE_ENEMY_1];
		theString = theString + "  DEFENSE: " + potencyMin * BaseObjectScript.theMainScript.GetDifficultyModifier() + "->" + potencyMax * BaseObjectScript.theMainScript.GetDifficultyModifier();

		potencyMin = base_min[TileType.VISIBLE_ENEMY_2] + power_min[TileType.VISIBLE_ENEMY_2] * lifetime_min[TileType.VISIBLE_ENEMY_2];
		potencyMax = base_max[TileType.VISIBLE_ENEMY_2] + power_max[TileType.VISIBLE_ENEMY_2] * lifetime_max[TileType.VISIBLE_ENEMY_2];
		theString = theString + "  MONEY: " + potencyMin * BaseObjectScript.theMainScript.GetDifficultyModifier() + "->" + potencyMax * BaseObjectScript.theMainScript.GetDifficultyModifier();

		Debug.Log(theString);
	}
	
	/// <summary>
	/// Only the four visible enemy types are stored. Any other type logs a warning and leaves the
	/// arrays unchanged.
	/// </summary>
	void SetMinMaxValues(int theType, int baseMin, int baseMax, int powerMin, int powerMax, int lifetimeMin, int lifetimeMax, float chance)
	{
		switch (theType)
		{
		case TileType.VISIBLE_ENEMY_3:
		case TileType.VISIBLE_ENEMY_4:
		case TileType.VISIBLE_ENEMY_1:
		case TileType.VISIBLE_ENEMY_2:
			base_min[theType]		= baseMin;
			base_max[theType]		= baseMax;
			power_min[theType]		= powerMin;
			power_max[theType]		= powerMax;
			lifetime_min[theType]	= lifetimeMin;
			lifetime_max[theType]	= lifetimeMax;
			spawnChance[theType]	= chance;
			break;
		default:
			Debug.LogWarning("SetBaseMinMax() totally failed");
			break;
		}
	}
	
	/// <summary>
	/// A chance of 1 makes the threshold 0 in GetEnemyTileType, so the missile passes whenever its
	/// combined roll is above zero.
	/// </summary>
	public void SetupMissilesForLevelOne()
	{
		maxStartingEnemyTiles = 1;
		maxEnemyTiles = 1;
		
		SetMinMaxValues(TileType.VISIBLE_ENEMY_3, 7, 9, 0, 0, 3, 5, 1);
	}
	
	/// <summary>
	/// The timer comes from the level number: 30 by default, rising to 50 on level 42.
	/// </summary>
	public int GetSuperMissileLifetime()
	{
		int theTimer = 0;
		switch (BaseObjectScript.theHudScript.GetCurrentLevelNum())
		{
		case 9: theTimer = 30;						break;
		case 17: theTimer = 30;						break;
		case 25: theTimer = 35;						break;
		case 33: theTimer = 40;						break;
		case 41: theTimer = 45;						break;
		case 42: theTimer = 50;						break;
		default: theTimer = 30;						break;
		}
		
		return theTimer;
	}
	
	/// <summary>
	/// Unity's int Random.Range excludes its upper bound, so the +1 makes the maximum lifetime
	/// reachable. Types outside the listed cases get a fixed 4.
	/// </summary>
	public int GetTileLifetime(int theType)
	{
		int theTimer = 0;
		switch (theType)
		{
		case TileType.VISIBLE_ENEMY_3:
		case TileType.VISIBLE_ENEMY_4:
		case TileType.VISIBLE_ENEMY_1:
		case TileType.VISIBLE_ENEMY_2:
		case 5:
		case 6:
		case 7:
		case 8:
			theTimer = UnityEngine.Random.Range(lifetime_min[theType], lifetime_max[theType] + 1);
			break;
		default:
			theTimer = 4;
			break;
		}
		return theTimer;
	}

	/// <summary>
	/// Armor mod levels 2 to 7 cut potency by 5% per level, down to 70%; any other level leaves it
	/// at 100%. Each step truncates to int. For example, 42 at armor level 4 gives 35, and with
	/// difficulty 1.0 and a turn modifier of 1.15 the result is 40.
	/// </summary>
	public int GetModifiedPotencyForEnemyType(int theType, int lifetime)
	{
		int theValue = GetPotencyForEnemyType(theType, lifetime);
		
		if (thePlayerScript.IsModActive(ItemType.MOD_ARMOR) == true)
		{
			int percent = 100;
			int modLevel = thePlayerScript.GetModLevel(ItemType.MOD_ARMOR);
			switch (modLevel)
			{
			case 2:
				percent = 95;			break;
			case 3:
				percent = 90;			break;
			case 4:
				percent = 85;			break;
			case 5:
				percent = 80;			break;
			case 6:
				percent = 75;			break;
			case 7:
				percent = 70;			break;
			default:
				percent = 100;			break;
			}
			theValue = theValue * percent / 100;
		}
		
		theValue = (int)(BaseObjectScript.theMainScript.GetDifficultyModifier() * theValue);

		theValue = (int)(theValue * increasingDifficultyForTurnsModifier);			// increasing value the more turns there are

		return theValue;
	}
	
	/// <summary>
	/// Rolls a base in its inclusive range, then adds a power roll times the lifetime. Unlisted
	/// types log a message and give 0.
	/// </summary>
	public int GetPotencyForEnemyType(int theType, int lifetime)
	{
		int theValue = 0;
		switch (theType)
		{
		case TileType.VISIBLE_ENEMY_3:
		case TileType.VISIBLE_ENEMY_4:
		case TileType.VISIBLE_ENEMY_1:
		case TileType.VISIBLE_ENEMY_2:
			theValue = UnityEngine.Random.Range(base_min[theType], base_max[theType] + 1) +
				UnityEngine.Random.Range(power_min[theType], power_max[theType] + 1) * lifetime;
			
			break;
		default:
			Debug.Log("GetPotencyForEnemyType() totally failed");
			break;
		}
		
		return theValue;
	}

	/// <summary>
	/// Returns the tile type to spawn, or NONE. The roll adds 0.015 per tile since the last spawn,
	/// adds 0.1 per turn since that type last spawned, and subtracts 0.085 per active enemy. With 2
	/// active, 10 tiles and 3 turns, a 0.25 chance passes when the random value is above about
	/// 0.78.
	/// </summary>
	public int GetEnemyTileType()
	{
		if (BaseObjectScript.theBoardScript.newBoard == true)
		{
			if (BaseObjectScript.theBoardScript.numEnemiesActive >= maxStartingEnemyTiles)
			{
				return TileType.NONE;
			}
		}

		int theType = TileType.NONE;
		int theSpawnType = TileType.NONE;
		// About 70% of calls check the money and xp_radars shortcuts. Those returns skip the
		// active-enemy count and all spawn counters.
		if (UnityEngine.Random.value > 0.3f)
		{
			if (money >= 100)
			{
				return TileType.VISIBLE_ENEMY_3;
			}
			if (xp_radars >= 100)
			{
				theSpawnType = TileType.HIDDEN_ENEMY;
				return theSpawnType;
			}
		}
			
		if (BaseObjectScript.theBoardScript.numEnemiesActive < maxEnemyTiles)
		{
			float theRand = UnityEngine.Random.value;
			// Only about 30% of calls, or any call while the tutorial needs a missile, reach the
			// per-type rolls.
			if ((theRand > 0.7f) || (BaseObjectScript.theBoardScript.needMissileForTutorial == true))
			{
				// fewer spawns the more enemies are already active on the board
				float reduceChance = -BaseObjectScript.theBoardScript.numEnemiesActive * 0.085f;
				
				// more spawns after many tiles without an enemy spawn
				float tilesSinceSpawnBonus = BaseObjectScript.theBoardScript.tilesSinceEnemySpawn * 0.015f;
				float turnsSinceSpawnBonus = 0;
				
				// The types are tried in the order missile, health, money, defense. The first to
				// pass wins, and later types are skipped.
				theType = TileType.VISIBLE_ENEMY_3;
				if (theSpawnType == TileType.NONE)
				{
					if (spawnChance[theType] > 0)
					{
						turnsSinceSpawnBonus = BaseObjectScript.theBoardScript.turnsSinceEnemyMissileSpawn * 0.1f;
						theRand = UnityEngine.Random.value * 0.6f + tilesSinceSpawnBonus + turnsSinceSpawnBonus + reduceChance;
						if (theRand > 1 - spawnChance[theType])
						{
							theSpawnType = theType;
						}
					}
				}
				
				theType = TileType.VISIBLE_ENEMY_4;
				if (theSpawnType == TileType.NONE)
				{
					if (spawnChance[theType] > 0)
					{
						turnsSinceSpawnBonus = BaseObjectScript.theBoardScript.turnsSinceEnemyHealthSpawn* 0.1f;
						theRand = UnityEngine.Random.value * 0.6f + tilesSinceSpawnBonus + turnsSinceSpawnBonus + reduceChance;
						if (theRand > 1 - spawnChance[theType])
						{
							theSpawnType = theType;
						}
					}
				}
				
				theType = TileType.VISIBLE_ENEMY_2;
				if (theSpawnType == TileType.NONE)
				{
					if (spawnChance[theType] > 0)
					{
						turnsSinceSpawnBonus = BaseObjectScript.theBoardScript.turnsSinceEnemyMoneySpawn * 0.1f;
						theRand = UnityEngine.Random.value * 0.6f + tilesSinceSpawnBonus + turnsSinceSpawnBonus + reduceChance;
						if (theRand > 1 - spawnChance[theType])
						{
							theSpawnType = theType;
						}
					}
				}
				
				theType = TileType.VISIBLE_ENEMY_1;
				if (theSpawnType == TileType.NONE)
				{
					if (spawnChance[theType] > 0)
					{
						turnsSinceSpawnBonus = BaseObjectScript.theBoardScript.turnsSinceEnemyDefenseSpawn * 0.1f;
						theRand = UnityEngine.Random.value * 0.6f + tilesSinceSpawnBonus + turnsSinceSpawnBonus + reduceChance;
						if (theRand > 1 - spawnChance[theType])
						{
							theSpawnType = theType;
						}
					}
				}
			
				// A spawn resets the shared tile counter and that type's turn counter, and counts
				// one more active enemy.
				if (theSpawnType > TileType.NONE)
				{
					BaseObjectScript.theBoardScript.tilesSinceEnemySpawn = 0;
					switch (theSpawnType)
					{
					case TileType.VISIBLE_ENEMY_3:
						BaseObjectScript.theBoardScript.turnsSinceEnemyMissileSpawn = 0;
						break;
					case TileType.VISIBLE_ENEMY_4:
						BaseObjectScript.theBoardScript.turnsSinceEnemyHealthSpawn = 0;
						break;
					case TileType.VISIBLE_ENEMY_1:
						BaseObjectScript.theBoardScript.turnsSinceEnemyDefenseSpawn = 0;
						break;
					case TileType.VISIBLE_ENEMY_2:
						BaseObjectScript.theBoardScript.turnsSinceEnemyMoneySpawn = 0;
						break;
					default:
						break;
					}
					
					BaseObjectScript.theBoardScript.numEnemiesActive++;
				}
			}
		}
		
		if (theSpawnType == TileType.NONE)
		{
			BaseObjectScript.theBoardScript.tilesSinceEnemySpawn++;
		}
		
		// In card mode, the remaining-card check runs after the board counters above have been
		// updated. A health spawn is returned as a missile type, after its own turn counter was
		// reset.
		if (BaseObjectScript.theBoardScript.IsTileModeCard() == true)
		{
			if (numEnemyCardTiles <= 0)
			{
				return TileType.NONE;
			}

			if (theSpawnType > TileType.NONE)
			{
				numEnemyCardTiles--;
				UpdateCardText();
				
				if (theSpawnType == TileType.VISIBLE_ENEMY_4)
				{
					theSpawnType = TileType.VISIBLE_ENEMY_3;
				}
			}
		}
		
		return theSpawnType;
	}

	/// <summary>
	/// Skill level sets the biohazard duration: levels 2 and 3 give 4 turns, 4 and 5 give 5, 6
	/// gives 6, 7 gives 7, and anything else gives 3.
	/// </summary>
	public override void ActivateBiohazard(Vector3 startPos)
	{
		base.ActivateBiohazard(startPos);
		
		switch (thePlayerScript.GetSkillLevel(ItemType.SKILL_BIO_WARFARE))
		{
		case 2:			biohazardTurns = 4;			break;
		case 3:			biohazardTurns = 4;			break;
		case 4:			biohazardTurns = 5;			break;
		case 5:			biohazardTurns = 5;			break;
		case 6:			biohazardTurns = 6;			break;
		case 7:			biohazardTurns = 7;			break;
		default:		biohazardTurns = 3;			break;
		}
		
		biohazardDamage = BaseObjectScript.miscFuncs.GetSkillPower(ItemType.SKILL_BIO_WARFARE);
	}

	/// <summary>
	/// Swaps the health meter for the card counter in card mode, and back otherwise. Objects are
	/// toggled only when the state changes, but in card mode the counter text is rewritten on every
	/// call.
	/// </summary>
	public void UpdateCardText()
	{
		if (BaseObjectScript.theBoardScript.IsTileModeCard() == true)
		{
			if (cardCounterSprite.gameObject.active == false)
			{
				cardCounterSprite.gameObject.active = true;
				cardCounterText.gameObject.active = true;
			
				healthMeterSprite.renderer.enabled = false;
				healthOutlineSprite.renderer.enabled = false;
				text_health.renderer.enabled = false;
			}
			
			cardCounterText.text = numEnemyCardTiles + " More";
			// tk2dTextMesh shows the new text only after Commit is called.
			cardCounterText.Commit();
		}
		else
		{
			if (cardCounterSprite.gameObject.active == true)
			{
				cardCounterSprite.gameObject.active = false;
				cardCounterText.gameObject.active = false;
			
				healthMeterSprite.renderer.enabled = true;
				healthOutlineSprite.renderer.enabled = true;
				text_health.renderer.enabled = true;
			}
		}

	}
}
