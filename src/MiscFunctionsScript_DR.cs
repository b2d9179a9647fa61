/*
 * Maps integer codes for tiles, skills, mods, enemies and instant-use items to sprite IDs,
 * colours, display strings, costs and power values. Sprites are looked up by name on
 * thePlayerScript.moneySprite. The lookups feed into one another: tile codes of 101 or more are
 * treated as 101 plus a skill code, skill and mod lookups borrow tile sprites and colours, and
 * instant-use items reuse both. Cost and power tables are keyed by the player's current skill or
 * mod level, read from thePlayerScript on each call, so the class holds no state of its own. The
 * numbers written into the modifier-text methods repeat the power and discount tables, so any
 * balance change must be made in both places.
 */
using UnityEngine;

public class MiscFunctionsScript_DR : BaseObjectScript
{
	//Get the ID of a Sprite best representing a tile of the given "type" (which is the equivalent of the tile's number)
	public int GetSpriteIDForTileType(int theType)
	{
		// Stays -1 when no case matches and the code is below 101, so callers must be ready for an
		// ID of -1.
		int theSpriteID = -1;
		
		// This method and GetSpriteIDForSkillType call each other. A new mapping that sends a tile
		// to a skill whose sprite sends back to that same tile would recurse without end.
		switch(theType)
		{
			case TileType.MISSILE:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("missile_turn1");
				break;
			case TileType.HEALTH:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("health_turn1");
				break;
			case TileType.RADAR:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("radardish_turn1");
				break;
			case TileType.MONEY:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("money_turn1");
				break;
			case TileType.ARMOR:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("crosshairs");
				break;
			case TileType.INSTANT_USE:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("hyphen");
				break;
			case TileType.VISIBLE_ENEMY_1:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("club_turn1");
				break;
			case TileType.VISIBLE_ENEMY_2:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("diamond_turn1");
				break;
			case TileType.VISIBLE_ENEMY_3:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("heart_turn1");
				break;
			case TileType.VISIBLE_ENEMY_4:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("spade_turn1");
				break;
			case TileType.INVISIBLE_ENEMY:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("X_turn1");
				break;
			case TileType.HIDDEN_ENEMY:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("O_turn1");
				break;
			case TileType.SUBSTITUTE_MONEY:
				// Substitute and locked tiles borrow a skill sprite by raw skill code rather than
				// by named constant. Renumbering the skill constants would silently change which
				// icon these four tiles show.
				theSpriteID = GetSpriteIDForSkillType(11);
				break;
			case TileType.SUBSTITUTE_HEALTH:
				theSpriteID = GetSpriteIDForSkillType(2);
				break;
			case TileType.SUBSTITUTE_MISSILE:
				theSpriteID = GetSpriteIDForSkillType(7);
				break;
			case TileType.LOCKED:
				theSpriteID = GetSpriteIDForSkillType(8);
				break;
			default:
				// Codes of 101 and up are read as 101 plus a skill code. For example, 105 becomes
				// skill code 4 and shows that skill's sprite. Codes below 101 that match no case
				// keep -1.
				if(theType >= 101)
					theSpriteID = GetSpriteIDForSkillType(theType - 101);
				
				break;
		}
		
		return theSpriteID;
	}
	
	//Get the ID of a Sprite best representing the given skill
	public int GetSpriteIDForSkillType(int theType)
	{
		// Stays -1 for any code that none of the tests below matches.
		int theSpriteID = -1;
		
		// These tests are separate ifs, not an else-if chain, so every one runs. If two constants
		// ever shared a value, the later assignment would win. The raw 14 and 0 checks come last
		// and so override anything above them.
		if(theType == ItemType.SKILL_PEACE)
		{
			theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("peace");
		}
		if(theType == ItemType.SKILL_BOMBER)
		{
			theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("Bomber");
		}
		// The four extraction skills reuse the sprite of the tile they collect by calling back
		// into GetSpriteIDForTileType.
		if(theType == ItemType.SKILL_MISSILE_EXTRACT)
		{
			theSpriteID = GetSpriteIDForTileType(TileType.MISSILE);
		}
		if(theType == ItemType.SKILL_HEALTH_EXTRACT)
		{
			theSpriteID = GetSpriteIDForTileType(TileType.HEALTH);
		}
		if(theType == ItemType.SKILL_RADAR_EXTRACT)
		{
			theSpriteID = GetSpriteIDForTileType(TileType.RADAR);
		}
		if(theType == ItemType.SKILL_MONEY_EXTRACT)
		{
			theSpriteID = GetSpriteIDForTileType(TileType.MONEY);
		}
		if(theType == ItemType.SKILL_GRENADE)
		{
			theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("grenade");
		}
		if(theType == ItemType.SKILL_TANK)
		{
			theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("tank");
		}
		if(theType == ItemType.SKILL_RADAR_TO_HEALTH)
		{
			theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("sub");
		}
		if(theType == ItemType.SKILL_MONEY_TO_MISSILES)
		{
			theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("radioactive_1");
		}
		if(theType == ItemType.SKILL_RANDOM_MISSILES)
		{
			theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("radioactive_1");
		}
		if(theType == ItemType.SKILL_BIO_WARFARE)
		{
			theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("biohazard");
		}
		if(theType == ItemType.SKILL_NUKE)
		{
			theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("nuke_1");
		}
		// The raw code 14 gets the lock sprite here. GetSpriteIDForModType gives code 14 the same
		// sprite.
		if(theType == 14)
		{
			theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("lock");
		}
		// Code 0 gets the hyphen sprite, the same one used for the instant-use tile and
		// MOD_DEFAULT.
		if(theType == 0)
		{
			theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("hyphen");
		}
		
		return theSpriteID;
	}
	
	//Get the ID of a Sprite that represents "power token" effects, where the tile is replaced for a certain length of time
	public int GetSpriteIDForPowerTokenFx(int lifetime)
	{
		// Returns the fixed sprite ID 17 and does no name lookup.
		return 17;
	}
	
	//Get the ID of a Sprite best representing the given "mod" type
	public int GetSpriteIDForModType(int theType)
	{
		// There is no default case, so any code that matches no case below returns -1.
		int theSpriteID = -1;
		
		// C# requires distinct constant case labels, so none of the MOD_ constants here can equal
		// 14 or each other. Giving two of them the same value would stop the build.
		switch(theType)
		{
			case ItemType.MOD_BONUS:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("wings");
				break;
			case ItemType.MOD_CHAIN_BASE:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("floppy_disk");
				break;
			case ItemType.MOD_MONEY:
				// Money mods show the money tile's sprite, fetched through the tile lookup rather
				// than by name.
				theSpriteID = GetSpriteIDForTileType(TileType.MONEY);
				break;
			case ItemType.MOD_SUBSIDY:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("spade_turn1");
				break;
			case ItemType.MOD_MAX_HEALTH:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("heart_turn1");
				break;
			case ItemType.MOD_ARMOR:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("shield_1");
				break;
			case ItemType.MOD_RADAR:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("radio_tower");
				break;
			case ItemType.MOD_DAMAGE_BONUS:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("club_turn1");
				break;
			case ItemType.MOD_HEALTH_BONUS:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("diamond_turn1");
				break;
			case ItemType.MOD_RANDOM_POWERUP:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("lightning");
				break;
			case ItemType.MOD_CREDIT_BONUS:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("star_1");
				break;
			case ItemType.MOD_ENDGAME_MONEY:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("O_turn1");
				break;
			// The raw code 14 shows the lock sprite, matching the 14 check in
			// GetSpriteIDForSkillType.
			case 14:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("lock");
				break;
			case ItemType.MOD_DEFAULT:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("hyphen");
				break;
		}
		
		return theSpriteID;
	}
	
	public int GetSpriteIDForEnemyType(int enemyNum)
	{
		// Every path assigns a looked-up sprite, so the -1 start value is never returned unless
		// the name lookup itself gives it.
		int theSpriteID = -1;
		
		switch(enemyNum)
		{
			case 0:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("falken_normal");
				break;
			case 1:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("david_normal");
				break;
			case 2:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("jennifer_normal");
				break;
			case 3:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("richter_normal");
				break;
			case 4:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("nigan_normal");
				break;
			case 5:
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("McKittrick_normal");
				break;
			case 6:
				// Index 6 reuses the same portrait name as index 1.
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("david_normal");
				break;
			default:
				// Any index outside 0 to 6, including negatives, falls back to the same portrait
				// as index 0.
				theSpriteID = thePlayerScript.moneySprite.GetSpriteIdByName("falken_normal");
				break;
		}
		
		return theSpriteID;
	}
	
	//Get the color to represent the given tile type
	public Color GetColorForTileType(int theType)
	{
		Color theColor = Color.white;
		
		switch(theType)
		{
			case TileType.ARMOR:
				// The three-argument Color constructor sets alpha to 1, so this matches the
				// four-argument forms below in opacity.
				theColor = new Color(1, 0, 0.4f);
				break;
			case TileType.RADAR:  //radar
				theColor = new Color(.05f, .25f, 1, 1);
				break;
			case TileType.HEALTH:
				theColor = new Color(0, 1, .05f, 1);
				break;
			case TileType.MISSILE:
				theColor = new Color(1, 0, 0, 1);
				break;
			case TileType.MONEY:
				theColor = new Color(.98f, .98f, 0, 1);
				break;
			case TileType.INSTANT_USE:
				theColor = new Color(1, 1, 1, 1);
				break;
			case TileType.VISIBLE_ENEMY_1:
				theColor = new Color(.25f, .75f, 1, 1);
				break;
			case TileType.VISIBLE_ENEMY_2:
				theColor = new Color(1, .6f, .1f, 1);
				break;
			case TileType.VISIBLE_ENEMY_3:
				theColor = new Color(1, 0, 0, 1);
				break;
			case TileType.VISIBLE_ENEMY_4:
				theColor = new Color(.35f, 1, .5f, 1);
				break;
			case TileType.INVISIBLE_ENEMY:
				theColor = new Color(1, .5f, 0, 1);
				break;
			case TileType.HIDDEN_ENEMY:
				theColor = new Color(0, .5f, 1, 1);
				break;
			case TileType.SUBSTITUTE_MONEY:
				// All four substitute and locked tile types share plain cyan. GetColorForModType
				// and GetColorForInstantItemType reach this cyan through these cases.
				theColor = Color.cyan;
				break;
			case TileType.SUBSTITUTE_HEALTH:
				theColor = Color.cyan;
				break;
			case TileType.SUBSTITUTE_MISSILE:
				theColor = Color.cyan;
				break;
			case TileType.LOCKED:
				theColor = Color.cyan;
				break;
			default:
				if(theType >= 101)
				{
					// Same offset rule as the sprite lookup. For example, 112 colours as skill
					// code 11, and any unknown skill code there logs a warning and comes back
					// white.
					theColor = GetColorForSkillType(theType - 101);
				}
				else
				{
					// Unity's integer Random.Range excludes its upper bound, so this picks a code
					// from 1 to 4 and colours the unknown tile as that type. The result can differ
					// from one call to the next for the same input.
					theColor = GetColorForTileType(Random.Range(1, 5));
				}
				break;
		}
		return theColor;
	}
	
	
	
	//Get the color to represent the given skill
	public Color GetColorForSkillType(int theType)
	{
		// White is only returned through the default case, after the warning below.
		Color theColor = Color.white;
		
		switch(theType)
		{
			case ItemType.SKILL_BOMBER:
				// Bomber, missile extraction, money-to-missiles and random missiles all reuse the
				// missile tile's red, so changing that tile colour changes all four.
				theColor = GetColorForTileType(TileType.MISSILE);
				break;
			case ItemType.SKILL_HEALTH_EXTRACT:
				theColor = GetColorForTileType(TileType.HEALTH);
				break;
			case ItemType.SKILL_MISSILE_EXTRACT:
				theColor = GetColorForTileType(TileType.MISSILE);
				break;
			case ItemType.SKILL_RADAR_EXTRACT:
				theColor = GetColorForTileType(TileType.RADAR);
				break;
			case ItemType.SKILL_MONEY_EXTRACT:
				theColor = GetColorForTileType(TileType.MONEY);
				break;
			case ItemType.SKILL_PEACE:
				theColor = new Color(0, 1, .8f, 1);
				break;
			case ItemType.SKILL_GRENADE:
				theColor = new Color(1, .75f, .2f);
				break;
			case ItemType.SKILL_TANK:
				theColor = new Color(1, .75f, .2f);
				break;
			case ItemType.SKILL_RADAR_TO_HEALTH:
				// This passes the raw tile code 2 rather than a TileType constant, so it tracks
				// whichever tile type has that number.
				theColor = GetColorForTileType(2);
				break;
			case ItemType.SKILL_MONEY_TO_MISSILES:
				theColor = GetColorForTileType(TileType.MISSILE);
				break;
			case ItemType.SKILL_RANDOM_MISSILES:
				theColor = GetColorForTileType(TileType.MISSILE);
				break;
			case ItemType.SKILL_BIO_WARFARE:
				theColor = Color.magenta;
				break;
			case ItemType.SKILL_NUKE:
				// The nuke skill borrows the radar tile's blue.
				theColor = GetColorForTileType(TileType.RADAR);
				break;
			// Distinct case labels mean no SKILL_ constant listed here equals 0. Code 0 gets grey
			// instead of triggering the warning.
			case 0:
				theColor = Color.grey;
				break;
			default:
				// Unlisted skill codes log a warning and fall through to the white start value.
				Debug.LogWarning("GetColorForSkillType() : Bad color for type " + theType);
				break;
		}
		return theColor;
	}
	
	
	
	//Get the color to represent the given mod
	public Color GetColorForModType(int theType)
	{
		// White is the result for any unlisted mod, after the warning in the default case.
		Color theColor = Color.white;
		
		switch(theType)
		{
			case ItemType.MOD_BONUS:
				theColor = Color.magenta;
				break;
			case ItemType.MOD_CHAIN_BASE:
				theColor = Color.cyan;
				break;
			case ItemType.MOD_MONEY:
				theColor = GetColorForTileType(TileType.MONEY);
				break;
			case ItemType.MOD_SUBSIDY:
				theColor = new Color(.3f, .7f, 1);
				break;
			case ItemType.MOD_MAX_HEALTH:
				theColor = GetColorForTileType(TileType.HEALTH);
				break;
			case ItemType.MOD_ARMOR:
				theColor = GetColorForTileType(TileType.ARMOR);
				break;
			case ItemType.MOD_RADAR:
				theColor = GetColorForTileType(TileType.RADAR);
				break;
			case ItemType.MOD_DAMAGE_BONUS:
				theColor = Color.red;
				break;
			case ItemType.MOD_HEALTH_BONUS:
				theColor = new Color(.4f, .2f, .8f);
				break;
			case ItemType.MOD_RANDOM_POWERUP:
				// The random-powerup mod takes the tank skill's orange through
				// GetColorForSkillType.
				theColor = GetColorForSkillType(ItemType.SKILL_TANK);
				break;
			case ItemType.MOD_CREDIT_BONUS:
				theColor = new Color(.4f, .2f, .8f);
				break;
			case ItemType.MOD_ENDGAME_MONEY:
				// Resolves through the LOCKED tile case to cyan.
				theColor = GetColorForTileType(TileType.LOCKED);
				break;
			case ItemType.MOD_DEFAULT:
				// MOD_DEFAULT is the only case that yields black.
				theColor = Color.black;
				break;
			default:
				// Unknown mod codes log a warning and return the white start value.
				Debug.LogWarning("GetColorForSkillType() : Bad color for type " + theType);
				break;
		}
		return theColor;
	}
	
	//How much does it cost to purchase this mod at its current level?
	public int GetModPurchaseCost(int type)
	{
		// 999 is returned only for codes outside the twelve mods listed below. Those codes skip
		// the level table entirely.
		int finalCost = 999;
		// The level is read before the type is checked, so the player script is queried even for
		// unknown codes.
		int modLevel = thePlayerScript.GetModLevel(type);
		
		switch(type)
		{
			case ItemType.MOD_BONUS:
			case ItemType.MOD_CHAIN_BASE:
			case ItemType.MOD_MONEY:
			case ItemType.MOD_SUBSIDY:
			case ItemType.MOD_MAX_HEALTH:
			case ItemType.MOD_ARMOR:
			case ItemType.MOD_RADAR:
			case ItemType.MOD_DAMAGE_BONUS:
			case ItemType.MOD_HEALTH_BONUS:
			case ItemType.MOD_RANDOM_POWERUP:
			case ItemType.MOD_CREDIT_BONUS:
			case ItemType.MOD_ENDGAME_MONEY:
				// Every listed mod shares one price ladder by current level. Level 0 costs 1000,
				// then 250, 350, 500, 650 and 800 for levels 1 to 5. Level 6, anything higher and
				// any negative level all cost 1000.
				switch(modLevel)
				{
					case 0:
						finalCost = 1000;
						break;
					case 1:
						finalCost = 250;
						break;
					case 2:
						finalCost = 350;
						break;
					case 3:
						finalCost = 500;
						break;
					case 4:
						finalCost = 650;
						break;
					case 5:
						finalCost = 800;
						break;
					case 6:
						finalCost = 1000;
						break;
					default:
						finalCost = 1000;
						break;
				}
				break;
		}
		
		
		return finalCost;
	}
	
	
	//How much does it cost to purchase this item at its current level?
	public int GetSkillPurchaseCost(int type)
	{
		// 999 is returned only for codes outside the skills listed below.
		int finalCost = 999;
		int itemLevel = thePlayerScript.GetSkillLevel(type);
		
		switch(type)
		{
			case ItemType.SKILL_MISSILE_EXTRACT:
				// Missile extraction has its own ladder that is cheaper at levels 1 and 2 (150 and
				// 200 instead of 250 and 350). From level 3 on it matches the shared skill ladder.
				switch(itemLevel)
				{
					case 0:
						finalCost = 1000;
						break;
					case 1:
						finalCost = 150;
						break;
					case 2:
						finalCost = 200;
						break;
					case 3:
						finalCost = 500;
						break;
					case 4:
						finalCost = 650;
						break;
					case 5:
						finalCost = 800;
						break;
					case 6:
						finalCost = 1000;
						break;
					default:
						finalCost = 1000;
						break;
				}
				break;
			case ItemType.SKILL_PEACE:
			case ItemType.SKILL_BOMBER:
			case ItemType.SKILL_HEALTH_EXTRACT:
			case ItemType.SKILL_MONEY_EXTRACT:
			case ItemType.SKILL_RADAR_EXTRACT:
			case ItemType.SKILL_GRENADE:
			case ItemType.SKILL_TANK:
			case ItemType.SKILL_RADAR_TO_HEALTH:
			case ItemType.SKILL_MONEY_TO_MISSILES:
			case ItemType.SKILL_BIO_WARFARE:
			case ItemType.SKILL_NUKE:
			case ItemType.SKILL_RANDOM_MISSILES:
				// The shared skill price ladder is identical to the mod ladder in
				// GetModPurchaseCost, so keep the two in step if prices change.
				switch(itemLevel)
				{
					case 0:
						finalCost = 1000;
						break;
					case 1:
						finalCost = 250;
						break;
					case 2:
						finalCost = 350;
						break;
					case 3:
						finalCost = 500;
						break;
					case 4:
						finalCost = 650;
						break;
					case 5:
						finalCost = 800;
						break;
					case 6:
						finalCost = 1000;
						break;
					default:
						finalCost = 1000;
						break;
				}
				break;
		}
		
		return finalCost;
	}
	
	//How much *does* it cost to use the given tactics?
	public int GetModifiedSkillUsageCost(int type, int modLevel)
	{
		// The base cost uses the player's own level for this skill. The discount tier comes from
		// the caller's modLevel argument, not from a lookup here.
		int itemLevel = thePlayerScript.GetSkillLevel(type);
		
		int modifier = 100;
		
		int theCost = GetBaseSkillUsageCost(type, itemLevel);
		
		// The discount applies only while the subsidy mod is active. Otherwise the base cost is
		// returned unchanged, whatever modLevel is passed.
		if(thePlayerScript.IsModActive(ItemType.MOD_SUBSIDY))
		{
			// These percentages match the "Cheaper Tactics" text in GetModModifierText: level 2
			// gives 10% off, rising by 5 per level to 35% at level 7. Any other level gives no
			// discount.
			switch(modLevel)
			{
				case 2:
					modifier = 90;
					break;
				case 3:
					modifier = 85;
					break;
				case 4:
					modifier = 80;
					break;
				case 5:
					modifier = 75;
					break;
				case 6:
					modifier = 70;
					break;
				case 7:
					modifier = 65;
					break;
				default:
					modifier = 100;
					break;
			}
			// Integer division truncates. For example, a base cost of 37 at modLevel 3 gives 37 *
			// 85 / 100 = 3145 / 100 = 31. The 999 and 998 sentinel costs are discounted the same
			// way.
			return (theCost * modifier / 100);
		}
		
		return theCost;
	}
	
	public int GetBaseSkillUsageCost(int type, int level)
	{
		// 999 is kept for any tabulated skill whose level falls outside 2 to 7. The exceptions are
		// grenade and tank, which have their own default.
		int finalCost = 999;
		
		switch(type)
		{
			// Bomber's usage cost rises by 6 per level, from 20 at level 2 to 50 at level 7.
			case ItemType.SKILL_BOMBER:
				switch(level)
				{
					case 2:
						finalCost = 20;
						break;
					case 3:
						finalCost = 26;
						break;
					case 4:
						finalCost = 32;
						break;
					case 5:
						finalCost = 38;
						break;
					case 6:
						finalCost = 44;
						break;
					case 7:
						finalCost = 50;
						break;
				}
				break;
			case ItemType.SKILL_HEALTH_EXTRACT:
			case ItemType.SKILL_MISSILE_EXTRACT:
			case ItemType.SKILL_RADAR_EXTRACT:
			case ItemType.SKILL_MONEY_EXTRACT:
				// The four extraction skills rise by 2 per level, from 20 to 30.
				switch(level)
				{
					case 2:
						finalCost = 20;
						break;
					case 3:
						finalCost = 22;
						break;
					case 4:
						finalCost = 24;
						break;
					case 5:
						finalCost = 26;
						break;
					case 6:
						finalCost = 28;
						break;
					case 7:
						finalCost = 30;
						break;
				}
				break;
			case ItemType.SKILL_GRENADE:
			case ItemType.SKILL_TANK:
				switch(level)
				{
					case 2:
						finalCost = 25;
						break;
					case 3:
						finalCost = 27;
						break;
					case 4:
						finalCost = 29;
						break;
					case 5:
						finalCost = 31;
						break;
					case 6:
						finalCost = 33;
						break;
					case 7:
						finalCost = 35;
						break;
					// Grenade and tank charge the level-2 price of 25 for any level outside 2 to
					// 7, rather than 999.
					default:
						finalCost = 25;
						break;
				}
				break;
			case ItemType.SKILL_PEACE:
				switch(level)
				{
					case 2:
						finalCost = 35;
						break;
					case 3:
						finalCost = 37;
						break;
					case 4:
						finalCost = 39;
						break;
					case 5:
						finalCost = 41;
						break;
					case 6:
						finalCost = 43;
						break;
					case 7:
						finalCost = 45;
						break;
				}
				break;
			case ItemType.SKILL_RADAR_TO_HEALTH:
			case ItemType.SKILL_MONEY_TO_MISSILES:
			case ItemType.SKILL_RANDOM_MISSILES:
				// These three conversion skills, like the nuke below, get cheaper as they level
				// up, dropping by 3 from 50 at level 2 to 35 at level 7.
				switch(level)
				{
					case 2:
						finalCost = 50;
						break;
					case 3:
						finalCost = 47;
						break;
					case 4:
						finalCost = 44;
						break;
					case 5:
						finalCost = 41;
						break;
					case 6:
						finalCost = 38;
						break;
					case 7:
						finalCost = 35;
						break;
				}
				break;
			case ItemType.SKILL_BIO_WARFARE:
				switch(level)
				{
					case 2:
						finalCost = 35;
						break;
					case 3:
						finalCost = 40;
						break;
					case 4:
						finalCost = 45;
						break;
					case 5:
						finalCost = 50;
						break;
					case 6:
						finalCost = 55;
						break;
					case 7:
						finalCost = 60;
						break;
				}
				break;
			case ItemType.SKILL_NUKE:
				switch(level)
				{
					case 2:
						finalCost = 50;
						break;
					case 3:
						finalCost = 47;
						break;
					case 4:
						finalCost = 44;
						break;
					case 5:
						finalCost = 41;
						break;
					case 6:
						finalCost = 38;
						break;
					case 7:
						finalCost = 35;
						break;
				}
				break;
			// MOD_DEFAULT shares this switch with the SKILL_ constants, so its value must differ
			// from all of them. It has a flat usage cost of 100 at every level.
			case ItemType.MOD_DEFAULT:
				finalCost = 100;
				break;
			default:
				// 998 marks codes with no cost table, such as mods other than MOD_DEFAULT. It
				// differs from the 999 given to known skills at untabulated levels.
				finalCost = 998;
				break;
		}
		
		return finalCost;
	}
	
	//How much does the given item do at the player's current level?
	public int GetSkillPower(int theType)
	{
		// Looks up the player's current level for this skill and returns the two-argument table
		// value for it.
		int itemLevel = thePlayerScript.GetSkillLevel(theType);
		return GetSkillPower(theType, itemLevel);
	}
	public int GetSkillPower(int theType, int level)
	{
		// Power stays 0 for skills with no table here (radar-to-health, money-to-missiles, random
		// missiles and nuke) and for levels outside each table that has no default.
		int finalPower = 0;
		
		switch(theType)
		{
			case ItemType.SKILL_BOMBER:
				// These values are repeated as text in GetSkillModifierText, so a change here must
				// be made there too.
				switch(level)
				{
					case 2:
						finalPower = 5;
						break;
					case 3:
						finalPower = 8;
						break;
					case 4:
						finalPower = 11;
						break;
					case 5:
						finalPower = 14;
						break;
					case 6:
						finalPower = 17;
						break;
					case 7:
						finalPower = 20;
						break;
					default:
						// Bomber returns 6 for levels outside 2 to 7, which is more than its
						// level-2 value of 5.
						finalPower = 6;
						break;
				}
				break;
			case ItemType.SKILL_MISSILE_EXTRACT:
			case ItemType.SKILL_RADAR_EXTRACT:
			case ItemType.SKILL_MONEY_EXTRACT:
				switch(level)
				{
					case 2:
						finalPower = 15;
						break;
					case 3:
						finalPower = 25;
						break;
					case 4:
						finalPower = 35;
						break;
					case 5:
						finalPower = 45;
						break;
					case 6:
						finalPower = 60;
						break;
					case 7:
						finalPower = 75;
						break;
				}
				break;
			case ItemType.SKILL_HEALTH_EXTRACT:
				switch(level)
				{
					case 2:
						finalPower = 10;
						break;
					case 3:
						finalPower = 15;
						break;
					case 4:
						finalPower = 20;
						break;
					case 5:
						finalPower = 25;
						break;
					case 6:
						finalPower = 35;
						break;
					case 7:
						finalPower = 50;
						break;
				}
				break;
			case ItemType.SKILL_PEACE:
			case ItemType.SKILL_GRENADE:
			case ItemType.SKILL_TANK:
				switch(level)
				{
					case 2:
						finalPower = 25;
						break;
					case 3:
						finalPower = 40;
						break;
					case 4:
						finalPower = 60;
						break;
					case 5:
						finalPower = 80;
						break;
					case 6:
						finalPower = 100;
						break;
					case 7:
						finalPower = 125;
						break;
					default:
						// Peace, grenade and tank give 25 for levels outside 2 to 7, the same as
						// at level 2.
						finalPower = 25;
						break;
				}
				break;
			case ItemType.SKILL_BIO_WARFARE:
				// GetSkillModifierText shows these values multiplied by a turn count. For example,
				// level 4 gives 4 per turn times 5 turns, shown as 20 damage, and level 7 gives 5
				// times 7, shown as 35.
				switch(level)
				{
					case 2:
						finalPower = 3;
						break;
					case 3:
						finalPower = 4;
						break;
					case 4:
						finalPower = 4;
						break;
					case 5:
						finalPower = 5;
						break;
					case 6:
						finalPower = 5;
						break;
					case 7:
						finalPower = 5;
						break;
				}
				break;
		}
		
		return finalPower;
	}
	
	//How much does the given item do at the player's current level?
	public int GetModPower(int theType)
	{
		int finalPower = 0;
		// The level always comes from the player's current state, so there is no overload that
		// takes an explicit level.
		int modLevel = thePlayerScript.GetModLevel(theType);
		
		// Subsidy, armor and random-powerup have no case here and always return 0. The subsidy
		// discount lives in GetModifiedSkillUsageCost instead.
		switch(theType)
		{
			case ItemType.MOD_BONUS:
				switch(modLevel)
				{
					case 2:
						finalPower = 10;
						break;
					case 3:
						finalPower = 15;
						break;
					case 4:
						finalPower = 20;
						break;
					case 5:
						finalPower = 30;
						break;
					case 6:
						finalPower = 40;
						break;
					case 7:
						finalPower = 50;
						break;
					default:
						// The bonus mod returns 1 below level 2 or above 7. The other tables here
						// return 0 in that case.
						finalPower = 1;
						break;
				}
				break;
			case ItemType.MOD_CHAIN_BASE:
			case ItemType.MOD_RADAR:
			case ItemType.MOD_DAMAGE_BONUS:
				// These three mods share a ladder of 1 to 6 for levels 2 to 7. The "+N" texts in
				// GetModModifierText repeat those same numbers.
				switch(modLevel)
				{
					case 2:
						finalPower = 1;
						break;
					case 3:
						finalPower = 2;
						break;
					case 4:
						finalPower = 3;
						break;
					case 5:
						finalPower = 4;
						break;
					case 6:
						finalPower = 5;
						break;
					case 7:
						finalPower = 6;
						break;
				}
				break;
			case ItemType.MOD_MONEY:
				switch(modLevel)
				{
					case 2:
						finalPower = 1;
						break;
					case 3:
						finalPower = 2;
						break;
					case 4:
						finalPower = 3;
						break;
					case 5:
						finalPower = 4;
						break;
					case 6:
						finalPower = 5;
						break;
					case 7:
						finalPower = 6;
						break;
				}
				break;
			case ItemType.MOD_HEALTH_BONUS:
				switch(modLevel)
				{
					case 2:
						finalPower = 25;
						break;
					case 3:
						finalPower = 50;
						break;
					case 4:
						finalPower = 75;
						break;
					case 5:
						finalPower = 100;
						break;
					case 6:
						finalPower = 125;
						break;
					case 7:
						finalPower = 150;
						break;
				}
				break;
			case ItemType.MOD_MAX_HEALTH:
				switch(modLevel)
				{
					case 2:
						finalPower = 15;
						break;
					case 3:
						finalPower = 25;
						break;
					case 4:
						finalPower = 35;
						break;
					case 5:
						finalPower = 45;
						break;
					case 6:
						finalPower = 60;
						break;
					case 7:
						finalPower = 75;
						break;
				}
				break;
			case ItemType.MOD_ENDGAME_MONEY:
				switch(modLevel)
				{
					case 2:
						finalPower = 10;
						break;
					case 3:
						finalPower = 20;
						break;
					case 4:
						finalPower = 30;
						break;
					case 5:
						finalPower = 45;
						break;
					case 6:
						finalPower = 60;
						break;
					case 7:
						finalPower = 75;
						break;
				}
				break;
			case ItemType.MOD_CREDIT_BONUS:
				switch(modLevel)
				{
					case 2:
						finalPower = 10;
						break;
					case 3:
						finalPower = 20;
						break;
					case 4:
						finalPower = 30;
						break;
					case 5:
						finalPower = 40;
						break;
					case 6:
						finalPower = 50;
						break;
					case 7:
						finalPower = 60;
						break;
				}
				break;
		}
		return finalPower;
	}
	
	//What color to use for "instant-use" items in the HUD?
	public Color GetColorForInstantItemType(int theType)
	{
		// Grey is the result for any unlisted item code.
		Color theColor = Color.gray;
		
		switch(theType)
		{
			case ItemType.ATTACK_POTION:
				theColor = GetColorForTileType(TileType.MISSILE);
				break;
			case ItemType.HEALTH_POTION:
				theColor = GetColorForTileType(TileType.HEALTH);
				break;
			case ItemType.MONEY_POTION:
				theColor = GetColorForTileType(TileType.MONEY);
				break;
			case ItemType.HAND_GRENADE:
				// Hand grenades take the substitute-missile tile colour, which resolves to cyan.
				theColor = GetColorForTileType(TileType.SUBSTITUTE_MISSILE);
				break;
			case ItemType.HAND_BOMBER:
				// Hand bombers take the peace skill's colour instead of the bomber skill's red.
				theColor = GetColorForSkillType(ItemType.SKILL_PEACE);
				break;
		}
		
		return theColor;
	}
	
	public string GetInstantUseItemText(int theType)
	{
		string theReturnMessage = string.Empty;
		// Power is computed before the type is checked, so every call reads opponent, player or
		// HUD state even for texts that do not show a number. Unknown codes get a power of 1 that
		// goes unused.
		int itemPwr = GetInstantUseItemPower(theType);
		
		switch(theType)
		{
			case ItemType.ATTACK_POTION:
				theReturnMessage = "Deal " + itemPwr + " damage to the enemy";
				break;
			case ItemType.HEALTH_POTION:
				theReturnMessage = "Regain " + itemPwr + " health";
				break;
			case ItemType.MONEY_POTION:
				theReturnMessage = "Gain " + itemPwr + " money";
				break;
			case ItemType.HAND_GRENADE:
				theReturnMessage = "Deploy grenades";
				break;
			case ItemType.HAND_BOMBER:
				theReturnMessage = "Deal " + itemPwr + " damage to enemy tiles";
				break;
			default:
				// Unknown codes produce "UPGRADE" rather than an empty string.
				theReturnMessage = "UPGRADE";
				break;
		}
		
		return theReturnMessage;
	}
	
	public int GetSpriteIDForInstantUseItemType(int theType)
	{
		// Unlike the other sprite lookups, unmatched codes return 0 here rather than -1.
		int theSpriteID = 0;
		
		switch(theType)
		{
			case ItemType.ATTACK_POTION:
				// Attack potions show the bomber skill's sprite.
				theSpriteID = GetSpriteIDForSkillType(ItemType.SKILL_BOMBER);
				break;
			case ItemType.HEALTH_POTION:
				theSpriteID = GetSpriteIDForTileType(TileType.HEALTH);
				break;
			case ItemType.MONEY_POTION:
				theSpriteID = GetSpriteIDForTileType(TileType.MONEY);
				break;
			case ItemType.HAND_GRENADE:
				theSpriteID = GetSpriteIDForSkillType(ItemType.SKILL_GRENADE);
				break;
			case ItemType.HAND_BOMBER:
				theSpriteID = GetSpriteIDForSkillType(ItemType.SKILL_PEACE);
				break;
		}
		
		return theSpriteID;
	}
	
	public int GetInstantUseItemPower(int theType)
	{
		int finalPower = 0;
		
		switch(theType)
		{
			case ItemType.ATTACK_POTION:
				// The bonus is 5 plus one eighth of the opponent's max health, truncated, then
				// clamped to 8 to 250. A max health of 200 gives 5 + 25 = 30. A max health of 16
				// gives 7, which is raised to 8.
				finalPower = (5 + (theOpponentScript.GetHealthMax() / 8));
				finalPower = Mathf.Clamp(finalPower, 8, 250);
				break;
			case ItemType.HEALTH_POTION:
				// The heal is 20% of the player's max health, truncated, then clamped to 10 to 64.
				// A max health of 100 heals 20. A max health of 400 would heal 80 but is capped at
				// 64.
				finalPower = thePlayerScript.GetHealthMax() * 20 / 100;
				finalPower = Mathf.Clamp(finalPower, 10, 64);
				break;
			case ItemType.MONEY_POTION:
				// The amount grows by one per two levels, with integer halving. At level 7 this is
				// 40 + 3 = 43. The lower bound of 40 only matters if the level number is negative.
				finalPower = 40 + (theHudScript.GetCurrentLevelNum() / 2);
				finalPower = Mathf.Clamp(finalPower, 40, 250);
				break;
			case ItemType.HAND_GRENADE:
				// Uses the player's current grenade skill level, so the hand grenade's power
				// follows that skill's upgrades.
				finalPower = GetSkillPower(ItemType.SKILL_GRENADE);
				break;
			case ItemType.HAND_BOMBER:
				// Grows by 2 per level with no clamp. Level 10 gives 60 and level 50 gives 140.
				finalPower = 40 + (theHudScript.GetCurrentLevelNum() * 2);
				break;
			default:
				finalPower = 1;
				break;
		}
		
		return finalPower;
	}
	
	//What is this mod's name?
	public string GetModName(int theType)
	{
		// Unknown mod codes get the placeholder string from the default case rather than an empty
		// string.
		string returnString = string.Empty;
		
		switch(theType)
		{
			case ItemType.MOD_BONUS:
				returnString = "Bonus Tiles";
				break;
			case ItemType.MOD_CHAIN_BASE:
				returnString = "Base Chain";
				break;
			case ItemType.MOD_MONEY:
				returnString = "Funding";
				break;
			case ItemType.MOD_SUBSIDY:
				returnString = "Subsidy";
				break;
			case ItemType.MOD_MAX_HEALTH:
				returnString = "Wellness";
				break;
			case ItemType.MOD_ARMOR:
				returnString = "Shield";
				break;
			case ItemType.MOD_RADAR:
				returnString = "Recon";
				break;
			case ItemType.MOD_DAMAGE_BONUS:
				returnString = "Power";
				break;
			case ItemType.MOD_HEALTH_BONUS:
				returnString = "Healthy Bonus";
				break;
			case ItemType.MOD_RANDOM_POWERUP:
				returnString = "The Creator";
				break;
			case ItemType.MOD_CREDIT_BONUS:
				returnString = "Quick Fix";
				break;
			case ItemType.MOD_ENDGAME_MONEY:
				returnString = "Hoarding";
				break;
			default:
				returnString = "default text is cool";
				break;
		}
		
		return returnString;
	}
	
	//What is this mod's description?
	public string GetModDescription(int theType)
	{
		string returnString = string.Empty;
		
		switch(theType)
		{
			case ItemType.MOD_BONUS:
				// Each description starts with the same ^4 code and uses \n for its line breaks.
				// New or edited entries should keep that layout so they match the rest.
				returnString = "^4Generate extra damage/health/etc\nwhen completing chains of 8\nor more";
				break;
			case ItemType.MOD_CHAIN_BASE:
				returnString = "^4Increases the value of a completed\nchain";
				break;
			case ItemType.MOD_MONEY:
				returnString = "^4Gain money each turn";
				break;
			case ItemType.MOD_SUBSIDY:
				returnString = "^4Reduces the usage cost of tactics";
				break;
			case ItemType.MOD_MAX_HEALTH:
				returnString = "^4Increases max health";
				break;
			case ItemType.MOD_ARMOR:
				returnString = "^4Enemy tiles start with less power";
				break;
			case ItemType.MOD_RADAR:
				returnString = "^4Add to the radar's bonus meter each\nturn";
				break;
			case ItemType.MOD_DAMAGE_BONUS:
				returnString = "^4Deal extra damage to enemy tiles\nfor each tile that's added to\nthe chain";
				break;
			case ItemType.MOD_HEALTH_BONUS:
				returnString = "^4Gain money instead of health when\nhealth is already at 100%";
				break;
			case ItemType.MOD_RANDOM_POWERUP:
				returnString = "^4Spawn a powerup tile when clearing\nchains of 12 or more tiles";
				break;
			case ItemType.MOD_CREDIT_BONUS:
				returnString = "^4Gain extra credits after each\nbattle";
				break;
			case ItemType.MOD_ENDGAME_MONEY:
				returnString = "^4Start battles with extra money\nand slightly fill the bonus meter";
				break;
			default:
				returnString = "default text is cool";
				break;
		}
		
		return returnString;
	}
	
	//the modifier text used for the mod purchase screen and the "modded up" screen and on the HUD (these should all have consistant text)
	public string GetModModifierText(int theType, int level)
	{
		// Known mods at levels outside 2 to 7 return an empty string. Only unknown mod codes get
		// the placeholder text.
		string returnString = string.Empty;
		
		switch(theType)
		{
			case ItemType.MOD_BONUS:
				// These percentages repeat the MOD_BONUS values in GetModPower (10, 15, 20, 30,
				// 40, 50).
				switch(level)
				{
					case 2:
						returnString = "^010% ^4Chain Bonus";
						break;
					case 3:
						returnString = "^015% ^4Chain Bonus";
						break;
					case 4:
						returnString = "^020% ^4Chain Bonus";
						break;
					case 5:
						returnString = "^030% ^4Chain Bonus";
						break;
					case 6:
						returnString = "^040% ^4Chain Bonus";
						break;
					case 7:
						returnString = "^050% ^4Chain Bonus";
						break;
				}
				break;
			case ItemType.MOD_RANDOM_POWERUP:
				// The number shown is the mod level minus one, so level 2 reads as PowerUp Level
				// 1.
				switch(level)
				{
					case 2:
						returnString = "^4PowerUp Level ^01";
						break;
					case 3:
						returnString = "^4PowerUp Level ^02";
						break;
					case 4:
						returnString = "^4PowerUp Level ^03";
						break;
					case 5:
						returnString = "^4PowerUp Level ^04";
						break;
					case 6:
						returnString = "^4PowerUp Level ^05";
						break;
					case 7:
						returnString = "^4PowerUp Level ^06";
						break;
				}
				break;
			case ItemType.MOD_CHAIN_BASE:
				switch(level)
				{
					case 2:
						returnString = "^0+1 ^4Base Chain Value";
						break;
					case 3:
						returnString = "^0+2 ^4Base Chain Value";
						break;
					case 4:
						returnString = "^0+3 ^4Base Chain Value";
						break;
					case 5:
						returnString = "^0+4 ^4Base Chain Value";
						break;
					case 6:
						returnString = "^0+5 ^4Base Chain Value";
						break;
					case 7:
						returnString = "^0+6 ^4Base Chain Value";
						break;
				}
				break;
			case ItemType.MOD_MONEY:
				switch(level)
				{
					case 2:
						returnString = "^0+1 ^4Money Per Turn";
						break;
					case 3:
						returnString = "^0+2 ^4Money Per Turn";
						break;
					case 4:
						returnString = "^0+3 ^4Money Per Turn";
						break;
					case 5:
						returnString = "^0+4 ^4Money Per Turn";
						break;
					case 6:
						returnString = "^0+5 ^4Money Per Turn";
						break;
					case 7:
						returnString = "^0+6 ^4Money Per Turn";
						break;
				}
				break;
			case ItemType.MOD_SUBSIDY:
				// These percentages must stay equal to the discount table in
				// GetModifiedSkillUsageCost, where level 5 gives a modifier of 75, i.e. 25% off.
				switch(level)
				{
					case 2:
						returnString = "^010% ^4Cheaper Tactics";
						break;
					case 3:
						returnString = "^015% ^4Cheaper Tactics";
						break;
					case 4:
						returnString = "^020% ^4Cheaper Tactics";
						break;
					case 5:
						returnString = "^025% ^4Cheaper Tactics";
						break;
					case 6:
						returnString = "^030% ^4Cheaper Tactics";
						break;
					case 7:
						returnString = "^035% ^4Cheaper Tactics";
						break;
				}
				break;
			case ItemType.MOD_MAX_HEALTH:
				// These figures repeat the MOD_MAX_HEALTH values in GetModPower. For example,
				// level 6 shows +60 and GetModPower returns 60.
				switch(level)
				{
					case 2:
						returnString = "^0+15 ^4Max Health";
						break;
					case 3:
						returnString = "^0+25 ^4Max Health";
						break;
					case 4:
						returnString = "^0+35 ^4Max Health";
						break;
					case 5:
						returnString = "^0+45 ^4Max Health";
						break;
					case 6:
						returnString = "^0+60 ^4Max Health";
						break;
					case 7:
						returnString = "^0+75 ^4Max Health";
						break;
				}
				break;
			case ItemType.MOD_ARMOR:
				switch(level)
				{
					case 2:
						returnString = "^0-5% ^4Enemy Power";
						break;
					case 3:
						returnString = "^0-10% ^4Enemy Power";
						break;
					case 4:
						returnString = "^0-15% ^4Enemy Power";
						break;
					case 5:
						returnString = "^0-20% ^4Enemy Power";
						break;
					case 6:
						returnString = "^0-25% ^4Enemy Power";
						break;
					case 7:
						returnString = "^0-30% ^4Enemy Power";
						break;
				}
				break;
			case ItemType.MOD_RADAR:
				switch(level)
				{
					case 2:
						returnString = "^0+1% ^4Recon Per Turn";
						break;
					case 3:
						returnString = "^0+2% ^4Recon Per Turn";
						break;
					case 4:
						returnString = "^0+3% ^4Recon Per Turn";
						break;
					case 5:
						returnString = "^0+4% ^4Recon Per Turn";
						break;
					case 6:
						returnString = "^0+5% ^4Recon Per Turn";
						break;
					case 7:
						returnString = "^0+6% ^4Recon Per Turn";
						break;
				}
				break;
			case ItemType.MOD_DAMAGE_BONUS:
				switch(level)
				{
					case 2:
						returnString = "^0+1 ^4Damage/tile";
						break;
					case 3:
						returnString = "^0+2 ^4Damage/tile";
						break;
					case 4:
						returnString = "^0+3 ^4Damage/tile";
						break;
					case 5:
						returnString = "^0+4 ^4Damage/tile";
						break;
					case 6:
						returnString = "^0+5 ^4Damage/tile";
						break;
					case 7:
						returnString = "^0+6 ^4Damage/tile";
						break;
				}
				break;
			case ItemType.MOD_HEALTH_BONUS:
				// These rates repeat the MOD_HEALTH_BONUS powers in GetModPower, from 25 to 150.
				switch(level)
				{
					case 2:
						returnString = "^025% ^4Conversion Rate";
						break;
					case 3:
						returnString = "^050% ^4Conversion Rate";
						break;
					case 4:
						returnString = "^075% ^4Conversion Rate";
						break;
					case 5:
						returnString = "^0100% ^4Conversion Rate";
						break;
					case 6:
						returnString = "^0125% ^4Conversion Rate";
						break;
					case 7:
						returnString = "^0150% ^4Conversion Rate";
						break;
				}
				break;
			case ItemType.MOD_CREDIT_BONUS:
				switch(level)
				{
					case 2:
						returnString = "^010% ^4Bonus Credits";
						break;
					case 3:
						returnString = "^020% ^4Bonus Credits";
						break;
					case 4:
						returnString = "^030% ^4Bonus Credits";
						break;
					case 5:
						returnString = "^040% ^4Bonus Credits";
						break;
					case 6:
						returnString = "^050% ^4Bonus Credits";
						break;
					case 7:
						returnString = "^060% ^4Bonus Credits";
						break;
				}
				break;
			case ItemType.MOD_ENDGAME_MONEY:
				// These figures repeat the MOD_ENDGAME_MONEY powers in GetModPower, which rise
				// unevenly: 10, 20, 30, 45, 60, 75.
				switch(level)
				{
					case 2:
						returnString = "^0+10 ^4Money/Bonus Meter";
						break;
					case 3:
						returnString = "^0+20 ^4Money/Bonus Meter";
						break;
					case 4:
						returnString = "^0+30 ^4Money/Bonus Meter";
						break;
					case 5:
						returnString = "^0+45 ^4Money/Bonus Meter";
						break;
					case 6:
						returnString = "^0+60 ^4Money/Bonus Meter";
						break;
					case 7:
						returnString = "^0+75 ^4Money/Bonus Meter";
						break;
				}
				break;
			default:
				returnString = "default text is cool";
				break;
		}
		
		return returnString;
	}
	
	//What is this skill's name?
	public string GetSkillName(int theType)
	{
		// Unknown skill codes get the placeholder string from the default case.
		string returnString = string.Empty;
		
		switch(theType)
		{
			case ItemType.SKILL_BOMBER:
				returnString = "Bomber";
				break;
			case ItemType.SKILL_MISSILE_EXTRACT:
				returnString = "Missile Extraction";
				break;
			case ItemType.SKILL_HEALTH_EXTRACT:
				returnString = "Health Extraction";
				break;
			case ItemType.SKILL_RADAR_EXTRACT:
				returnString = "Radar Boost";
				break;
			case ItemType.SKILL_MONEY_EXTRACT:
				returnString = "Money Funnel";
				break;
			case ItemType.SKILL_GRENADE:
				returnString = "Grenade";
				break;
			case ItemType.SKILL_PEACE:
				returnString = "Peace";
				break;
			case ItemType.SKILL_TANK:
				returnString = "Tank";
				break;
			case ItemType.SKILL_RADAR_TO_HEALTH:
				returnString = "Radar To Health";
				break;
			case ItemType.SKILL_MONEY_TO_MISSILES:
				returnString = "Money To Missiles";
				break;
			case ItemType.SKILL_RANDOM_MISSILES:
				returnString = "Random Missiles";
				break;
			case ItemType.SKILL_BIO_WARFARE:
				returnString = "Biological Warfare";
				break;
			case ItemType.SKILL_NUKE:
				returnString = "Board Nuker";
				break;
			default:
				returnString = "default text is cool";
				break;
		}
		
		return returnString;
	}
	
	//What is this skill's description?
	public string GetSkillDescription(int theType)
	{
		// Each description uses the ^4 prefix and \n breaks, the same layout as the mod
		// descriptions.
		string returnString = string.Empty;
		
		switch(theType)
		{
			case ItemType.SKILL_BOMBER:
				returnString = "^4Deals immediate damage to your\nopponent";
				break;
			case ItemType.SKILL_MISSILE_EXTRACT:
				returnString = "^4Collect all missile tiles and\ndeal damage to enemy missile tiles";
				break;
			case ItemType.SKILL_HEALTH_EXTRACT:
				returnString = "^4Collect all health tiles and\ndeal damage to enemy health tiles";
				break;
			case ItemType.SKILL_RADAR_EXTRACT:
				returnString = "^4Collect all radar tiles and\ndeal damage to enemy radar tiles";
				break;
			case ItemType.SKILL_MONEY_EXTRACT:
				returnString = "^4Collect all money tiles and\ndeal damage to enemy money tiles";
				break;
			case ItemType.SKILL_PEACE:
				returnString = "^4Deal damage to all enemy tiles on\nthe board";
				break;
			case ItemType.SKILL_GRENADE:
				returnString = "^4Damage enemy tiles in a 3x3 grid\nand destroy all other tiles caught\nin the blast";
				break;
			case ItemType.SKILL_TANK:
				returnString = "^4Damage enemy tiles and destroy all\nother tiles in the chosen row";
				break;
			case ItemType.SKILL_RADAR_TO_HEALTH:
				returnString = "^4Convert all radar tiles to health\ntiles";
				break;
			case ItemType.SKILL_MONEY_TO_MISSILES:
				returnString = "^4Convert all money tiles to\nmissiles";
				break;
			case ItemType.SKILL_RANDOM_MISSILES:
				returnString = "^4Randomly convert 6 tiles to\nmissiles";
				break;
			case ItemType.SKILL_BIO_WARFARE:
				returnString = "^4Damage the enemy over multiple turns";
				break;
			case ItemType.SKILL_NUKE:
				returnString = "^4Clear all tiles from the board.\nThe new board will have no enemy\ntiles.";
				break;
			default:
				returnString = "default text is cool";
				break;
		}
		
		return returnString;
	}

	//the skill modifier text used for the skill purchase screen
	public string GetSkillModifierText(int theType, int level)
	{
		// Known skills at levels outside 2 to 7 return an empty string, as do the four skills that
		// break out early below.
		string returnString = string.Empty;

		switch(theType)
		{
			case ItemType.SKILL_BOMBER:
				// The damage figures repeat the bomber values in GetSkillPower for levels 2 to 7.
				switch(level)
				{
					case 2:
						returnString = "^05 ^4Damage";
						break;
					case 3:
						returnString = "^08 ^4Damage";
						break;
					case 4:
						returnString = "^011 ^4Damage";
						break;
					case 5:
						returnString = "^014 ^4Damage";
						break;
					case 6:
						returnString = "^017 ^4Damage";
						break;
					case 7:
						returnString = "^020 ^4Damage";
						break;
				}
				break;
			case ItemType.SKILL_MISSILE_EXTRACT:
			case ItemType.SKILL_RADAR_EXTRACT:
			case ItemType.SKILL_MONEY_EXTRACT:
				switch(level)
				{
					case 2:
						returnString = "^015 ^4Dmg to enemy tiles";
						break;
					case 3:
						returnString = "^025 ^4Dmg to enemy tiles";
						break;
					case 4:
						returnString = "^035 ^4Dmg to enemy tiles";
						break;
					case 5:
						returnString = "^045 ^4Dmg to enemy tiles";
						break;
					case 6:
						returnString = "^060 ^4Dmg to enemy tiles";
						break;
					case 7:
						returnString = "^075 ^4Dmg to enemy tiles";
						break;
				}
				break;
			case ItemType.SKILL_HEALTH_EXTRACT:
				switch(level)
				{
					case 2:
						returnString = "^010 ^4Dmg to enemy tiles";
						break;
					case 3:
						returnString = "^015 ^4Dmg to enemy tiles";
						break;
					case 4:
						returnString = "^020 ^4Dmg to enemy tiles";
						break;
					case 5:
						returnString = "^025 ^4Dmg to enemy tiles";
						break;
					case 6:
						returnString = "^035 ^4Dmg to enemy tiles";
						break;
					case 7:
						returnString = "^050 ^4Dmg to enemy tiles";
						break;
				}
				break;
			case ItemType.SKILL_PEACE:
			case ItemType.SKILL_GRENADE:
			case ItemType.SKILL_TANK:
				switch(level)
				{
					case 2:
						returnString = "^025 ^4Dmg to enemy tiles";
						break;
					case 3:
						returnString = "^040 ^4Dmg to enemy tiles";
						break;
					case 4:
						returnString = "^060 ^4Dmg to enemy tiles";
						break;
					case 5:
						returnString = "^080 ^4Dmg to enemy tiles";
						break;
					case 6:
						returnString = "^0100 ^4Dmg to enemy tiles";
						break;
					case 7:
						returnString = "^0125 ^4Dmg to enemy tiles";
						break;
				}
				break;
			case ItemType.SKILL_BIO_WARFARE:
				// The turn counts here are not stored anywhere in this class. The damage totals
				// equal the per-turn values from GetSkillPower times these turn counts.
				switch(level)
				{
					case 2:
						returnString = "^012 ^4Dmg over ^04 ^4Turns";
						break;
					case 3:
						returnString = "^016 ^4Dmg over ^04 ^4Turns";
						break;
					case 4:
						returnString = "^020 ^4Dmg over ^05 ^4Turns";
						break;
					case 5:
						returnString = "^025 ^4Dmg over ^05 ^4Turns";
						break;
					case 6:
						returnString = "^030 ^4Dmg over ^06 ^4Turns";
						break;
					case 7:
						returnString = "^035 ^4Dmg over ^07 ^4Turns";
						break;
				}
				break;
			case ItemType.SKILL_RADAR_TO_HEALTH:
			case ItemType.SKILL_MONEY_TO_MISSILES:
			case ItemType.SKILL_RANDOM_MISSILES:
			case ItemType.SKILL_NUKE:
				// These four skills deliberately have no modifier line and return an empty string,
				// not the placeholder.
				break;
			default:
				returnString = "default text is cool";
				break;
		}
		
		return returnString;
	}

	//who do you unlock based on the current level?
	public int GetNewItemUnlock()
	{
		// -99 is returned when the level was not beaten for the first time, or when its number is
		// not listed below. For example, levels 1, 2, 20, 24, 28, 32, 36, 40 and anything above 41
		// return -99.
		int returnIcon = -99;

		//PwrMod's
		if(theHudScript.firstTimeBeatingLevel)
		{
			switch(theHudScript.GetCurrentLevelNum())
			{
				case 4:
					// The values 102 to 113 in this block fall in the range that
					// GetSpriteIDForTileType and GetColorForTileType read as 101 plus a skill
					// code. That keeps them separate from the raw skill constants returned further
					// down.
					returnIcon = 109;
					break;
				case 7:
					returnIcon = 103;
					break;
				case 10:
					returnIcon = 105;
					break;
				case 12:
					returnIcon = 108;
					break;
				case 15:
					returnIcon = 112;
					break;
				case 18:
					returnIcon = 110;
					break;
				case 22:
					returnIcon = 106;
					break;
				case 26:
					returnIcon = 111;
					break;
				case 30:
					returnIcon = 107;
					break;
				case 34:
					returnIcon = 113;
					break;
				case 38:
					returnIcon = 102;
					break;
				//SkillNum's
				case 3:
					returnIcon = ItemType.SKILL_MISSILE_EXTRACT;
					break;
				case 6:
					returnIcon = ItemType.SKILL_PEACE;
					break;
				case 8:
					returnIcon = ItemType.SKILL_MONEY_TO_MISSILES;
					break;
				case 11:
					returnIcon = ItemType.SKILL_RADAR_TO_HEALTH;
					break;
				case 14:
					returnIcon = ItemType.SKILL_TANK;
					break;
				case 16:
					returnIcon = ItemType.SKILL_BOMBER;
					break;
				case 19:
					returnIcon = ItemType.SKILL_RADAR_EXTRACT;
					break;
				case 23:
					returnIcon = ItemType.SKILL_HEALTH_EXTRACT;
					break;
				case 27:
					returnIcon = ItemType.SKILL_GRENADE;
					break;
				case 31:
					returnIcon = ItemType.SKILL_NUKE;
					break;
				case 35:
					returnIcon = ItemType.SKILL_MONEY_EXTRACT;
					break;
				case 39:
					returnIcon = ItemType.SKILL_BIO_WARFARE;
					break;
				//None
				case 5:
				case 9:
				case 13:
				case 17:
				case 21:
				case 25:
				case 29:
				case 33:
				case 37:
				case 41:
					// These levels return 999 rather than -99, which gives three distinct results:
					// an item code, 999 for these listed levels, and -99 for no entry.
					returnIcon = 999;
					break;
			}
		}
		
		// The switch is on the HUD's current level number, so this must be called while that
		// number still refers to the level just beaten.
		return returnIcon;
	}
}
