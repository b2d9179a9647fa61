/*
 * End-of-level results panel. Once the show animation finishes, RevealAllText plays a strict
 * sequence. It shows the result, level name, missile count, turn count and longest chain, then the
 * RAM total with any stacked win bonuses, the Salvager floating text, the award star and any
 * unlock, and finally the button labels. Start hides the star, the unlock icon and the next-level
 * button, and the reveal coroutines turn them on as they are reached. Update pulses the unlock
 * icon's scale and colour only while it is visible. A key press turns off most waits through the
 * inherited waitForTextReveal.
 */
using UnityEngine;
using System.Collections;

public class MenuSetScript_EndLevel_DR : MenuSetScript_DR 
{
	public Clickable button_exit = null;

	public Clickable button_nextLevel = null;		//Onlly visible and clickable if you won the level!
	public Clickable button_replayLevel = null;




	public TextScript_DR textScript_complete = null;
	public TextScript_DR textScript_ramGained = null;

	public TextScript_DR textScript_levelName = null;
	public TextScript_DR textScript_longestChain = null;
	public TextScript_DR textScript_numMissiles = null;
	public TextScript_DR textScript_numTurns = null;
	public TextScript_DR textScript_starDescription = null;
	public TextScript_DR textScript_unlockedItem = null;
	public TextScript_DR textScript_unlockedDescription = null;

	//Star awarded for the player completing the level.
	public tk2dSprite sprite_star = null;
	public tk2dSlicedSprite slicedSprite_star = null;

	public tk2dSprite sprite_unlockedItem = null;		//Turns visible if the player has unlocked a new item.
	public tk2dSlicedSprite slicedSprite_unlockedItem = null;
	
	/// <summary>
	/// Set in RevealUnlockedItem before the icon is shown, which is the only time Update reads it.
	/// </summary>
	Color originalUnlockItemColor;
	Vector3 originalUnlockItemScale;

	


	// Use this for initialization
	protected override void Start () 
	{
		base.Start();


		sprite_star.renderer.enabled = false;					//Hide the sprite for now
		slicedSprite_star.renderer.enabled = false;

		sprite_unlockedItem.renderer.enabled = false;
		slicedSprite_unlockedItem.renderer.enabled = false;
		button_nextLevel.SetActiveAndVisible(false);

		// The scale is captured once, so the pulse in Update scales from the original size and
		// does not compound frame after frame.
		originalUnlockItemScale = sprite_unlockedItem.scale;



	}


	protected override void Update()
	{
		base.Update();


		if(sprite_unlockedItem.renderer.enabled == true)
		{
			float curveEval = theHudScript.curve_zeroOneZero.Evaluate(theHudScript.halfSecondCurveTimer);

			// Scale runs from 0.9x the original at curveEval 0 to 1.1x at curveEval 1.
			sprite_unlockedItem.scale = (0.9f + (0.2f * curveEval)) * originalUnlockItemScale;

			Color pulseColor = originalUnlockItemColor;
			Color colorGap = Color.white;
			// Each channel moves toward 0.9. For example, an original red of 0.2 gives a gap of
			// 0.7, which is 0.55 at curveEval 0.5.
			colorGap.r = 0.9f - pulseColor.r;
			colorGap.g = 0.9f - pulseColor.g;
			colorGap.b = 0.9f - pulseColor.b;

			pulseColor += (colorGap * curveEval);

			sprite_unlockedItem.color = pulseColor;
		}
		

	}


	protected override IEnumerator RevealAllText()
	{
		string theText = string.Empty;


		//Complete
		//=========================================================
		string mainText = string.Empty;
		string valueText = string.Empty;
		
		if(theHudScript.levelWon == true)		{ mainText = "^1SIMULATION SUCCESSFUL"; }
		else									{ mainText = "^2SIMULATION FAILED"; }
		valueText = string.Empty;
		
		// Each line below is awaited, so the lines appear strictly one after another.
		yield return StartCoroutine(RevealIndividualTextWithDelays(textScript_complete, mainText, valueText));




		//Level Name
		//=========================================================
		mainText = "^4Level:";
		valueText = " ^0" + theHudScript.GetHyphenatedLevelName() + " (" + theMainScript.GetDifficultyStringName() + ")";
		
		yield return StartCoroutine(RevealIndividualTextWithDelays(textScript_levelName, mainText, valueText));


		
		//Missiles Launched
		//=========================================================
		if(theBoardScript.IsTileModeCard() == false)
		{
			mainText = "^4Nukes Launched:";
			valueText = " ^0" + theBoardScript.numMissilesLaunchedThisRound;
			
			yield return StartCoroutine(RevealIndividualTextWithDelays(textScript_numMissiles, mainText, valueText));
		}


		//Turns Taken
		//=========================================================
		mainText = "^4Turns Taken:";
		valueText = " ^0" + theBoardScript.numTurnsTaken;
		
		yield return StartCoroutine(RevealIndividualTextWithDelays(textScript_numTurns, mainText, valueText));


		//Longest Chain
		//=========================================================
		mainText = "^4Longest Chain:";
		valueText = " ^0" + theBoardScript.longestChainCompletedThisRound + " Tiles";
		
		yield return StartCoroutine(RevealIndividualTextWithDelays(textScript_longestChain, mainText, valueText));



		

		//RAM Gained
		//=========================================================
		int ramGained = theHudScript.GetRamAmountGainedForCurrentLevel();
		mainText = "^4RAM Acquired: ^0";
		valueText = string.Empty + theHudScript.GetRamAmountGainedForCurrentLevel() + "kB";
		
		yield return StartCoroutine(RevealIndividualTextWithDelays(textScript_ramGained, mainText, valueText));

		// The pitch rises 0.075 with each bonus tick. With a first win, a long chain, full health
		// and Salvager, the ticks play at 1.075, 1.15, 1.225 and 1.3.
		float tempPitch = 1.0f;
		if(theHudScript.levelWon == true)
		{
			tempPitch = 1.0f;
			valueText = string.Empty;
			
			//For first win bonus.
			tempPitch = 1.0f;
			// The first-win bonus adds the base amount again, so a base of 120 shows as 240 with a
			// "+120kB" line. mainText carries the new total, and valueText collects one line per
			// bonus.
			if(theHudScript.firstTimeBeatingLevel == true)						//Use Hud script to check
			{
				if(waitForTextReveal)
				{
					yield return new WaitForSeconds(0.45f);
					tempPitch += 0.075f;
					theMainScript.PlayThisSound(10, tempPitch);			//For first win bonus
				}
				
				ramGained += theHudScript.GetRamAmountGainedForCurrentLevel();		//Used for % increase of the mod bonus
				mainText = "^4RAM Acquired: ^0" + ramGained + "kB";
				valueText += "\n     (+" + theHudScript.GetRamAmountGainedForCurrentLevel() + "kB First Win Bonus)";
				textScript_ramGained.InstantlySetAndShowText(mainText + valueText);
			}
			
			
			//Chain Length Bonus
			//=========================================================
			if(theHudScript.GetChainLengthBonusRamAmount() > 0)
			{
				//After the text for "Ram Acquired" has completed, play a tick sound.
				if(waitForTextReveal)
				{
					yield return new WaitForSeconds(0.45f);
					tempPitch += 0.075f;
					theMainScript.PlayThisSound(10, tempPitch);			//For chain length bonus
				}

				ramGained += theHudScript.GetChainLengthBonusRamAmount();			//Used for % increase of the mod bonus
				mainText = "^4RAM Acquired: ^0" + ramGained + "kB";
				valueText += "\n     (+" + theHudScript.GetChainLengthBonusRamAmount() + "kB Long Chain Bonus)";
				textScript_ramGained.InstantlySetAndShowText(mainText + valueText);
			}

			
			
			//Full Health Bonus!
			if(thePlayerScript.GetHealth() >= thePlayerScript.GetHealthMax())
			{
				//After the text for "Ram Acquired" has completed, play a tick sound.
				if(waitForTextReveal)
				{
					yield return new WaitForSeconds(0.45f);
					tempPitch += 0.075f;
					theMainScript.PlayThisSound(10, tempPitch);			//For health bonus
				}

				ramGained += theHudScript.GetRamAmountGainedForCurrentLevel()/10;			//Used for % increase of the mod bonus
				mainText = "^4RAM Acquired: ^0" + ramGained + "kB";
				valueText += "\n     (+" + theHudScript.GetRamAmountGainedForCurrentLevel()/10 + "kB Full Health Bonus)";
				textScript_ramGained.InstantlySetAndShowText(mainText + valueText);
			}

		}


		//Salvager Mod
		if(thePlayerScript.IsModActive(ItemType.MOD_CREDIT_BONUS) == true && ramGained > 0)		//Salvager
		{
			yield return new WaitForSeconds(0.45f);
			tempPitch += 0.075f;
			theMainScript.PlayThisSound(10, tempPitch);			//For mod bonus
			
			// Integer percentage. For example, 240kB with a mod power of 15 gives 36kB. The result
			// is shown only as floating text and is not added to the displayed total.
			int bonusRamFromMod = (ramGained * miscFuncs.GetModPower(ItemType.MOD_CREDIT_BONUS)) / 100;
			theText = "Mod\nBonus\n+" + bonusRamFromMod + "kB";
			Vector3 newPos = textScript_ramGained.transform.position;
			newPos.x += 1;
			theHudScript.AddFloatingText(theText, newPos, -8, 0.5f);
			// These setters change the floating text that was just added, so they must follow
			// AddFloatingText.
			theHudScript.SetLastFloatingTextLifetime(2.5f);
			theHudScript.SetLastFloatingTextSpeed(new Vector2(0.0f, 0.075f));
			theHudScript.SetLastFloatingTextGradients(Color.yellow, Color.white);
		}



		
		//Gold / Silver / Bronze Star (optional!)
		//=========================================================
		yield return StartCoroutine(RevealStar());




		//Unlocked Item (if you won)
		//=========================================================
		if(theHudScript.levelWon == true)
        {
            yield return StartCoroutine(RevealUnlockedItem());
		
		}
		


		//Buttons
		//=========================================================
		StartCoroutine(button_exit.textScript.RevealText_TypingStyle());


		StartCoroutine(button_replayLevel.textScript.RevealText_TypingStyle());

		// The next-level button, hidden in Start, is shown only after a win when the current level
		// number is below 44.
		if(theHudScript.levelWon == true && theHudScript.GetCurrentLevelNum() < 44)
		{
			button_nextLevel.SetActiveAndVisible(true);
			StartCoroutine(button_nextLevel.textScript.RevealText_TypingStyle());
		}
	}


	IEnumerator RevealUnlockedItem()
	{
		// A negative result skips the whole section. The value 999 shows only the message text,
		// with no icon or description.
		int itemNum = miscFuncs.GetNewItemUnlock();
		bool showSprite = false;

		if(itemNum >= 0)
		{
			string theText = string.Empty;
			string descriptionText = string.Empty;
			if(itemNum == 999)
			{
				if(theHudScript.GetCurrentLevelNum() == 41)
				{
					theText = "You Completed\nThe Entire\n^2Launch Code^3!";
				}
				else
				{
			    	theText = "You Found Part\nOf the\n^2Launch Code";
				}
				textScript_unlockedItem.SetFullText(theText);
				yield return StartCoroutine(textScript_unlockedItem.RevealText_TypingStyle());
			}
			else if(itemNum < 50)	//Not 100, so that it can't accidentally count our skills as mods by not checking if it's 50 - 99 and not just less than 100.
			{
				if(thePlayerScript.IsModOwned(itemNum) == false)
				{
				    theText = "New Mod\nAvailable!";
					descriptionText = string.Empty + miscFuncs.GetModName(itemNum);
					sprite_unlockedItem.spriteId = miscFuncs.GetSpriteIDForModType(itemNum);
					sprite_unlockedItem.color = miscFuncs.GetColorForModType(itemNum);
					showSprite = true;
				}
			}
			else
			{
				// For example, 103 becomes skill index 2 here.
				itemNum -= 101;		//Returns the enum value translated into the list of skills enum
				if(thePlayerScript.IsSkillOwned(itemNum) == false)
				{				
				    theText = "New Tactic\nAvailable!";
					descriptionText = string.Empty + miscFuncs.GetSkillName(itemNum);
					sprite_unlockedItem.spriteId = miscFuncs.GetSpriteIDForSkillType(itemNum);
					sprite_unlockedItem.color = miscFuncs.GetColorForSkillType(itemNum);
					showSprite = true;
				}
			}
			


			if(showSprite == true)
			{
				// The icon colour is recorded before the icon is shown so the Update pulse starts
				// from the right base.
				originalUnlockItemColor = sprite_unlockedItem.color;
				
				textScript_unlockedItem.SetFullText(theText);
				yield return StartCoroutine(textScript_unlockedItem.RevealText_TypingStyle());

				if(waitForTextReveal)
				{											
					yield return new WaitForSeconds(0.66f);
					theMainScript.PlayThisSound(19, true);			//For icon being revealed.
				}
				
				if(showSprite == true)
				{
					sprite_unlockedItem.renderer.enabled = true;
					slicedSprite_unlockedItem.renderer.enabled = true;
				}
				
				// The description types only after the icon has appeared.
				textScript_unlockedDescription.SetFullText(descriptionText);
				yield return StartCoroutine(textScript_unlockedDescription.RevealText_TypingStyle());
				if(waitForTextReveal)
				{
					yield return new WaitForSeconds(0.66f);
				}
			}
		}

		yield return null;
	}

	IEnumerator RevealStar()
	{
		string theText = string.Empty;
		if(theHudScript.levelWon == true)
		{
			// Award types 7 down to 4 set the text, colour and sprite. Any other value on a win
			// leaves the text empty but still shows the star with its current look.
			if(theHudScript.lastLevelAwardType == 7)					//Master!
			{
				theText = "Master!";
				sprite_star.color = new Color(1.0f, 1.0f, 0.2f);	
				sprite_star.spriteId = miscFuncs.GetSpriteIDForModType(1); //Magnet 
			}
			else if(theHudScript.lastLevelAwardType == 6)
			{
				theText = "Gold!";
				sprite_star.color = new Color(1.0f, 1.0f, 0.2f);
				sprite_star.spriteId = miscFuncs.GetSpriteIDForModType(11);
			}
			else if(theHudScript.lastLevelAwardType == 5)
			{
				theText = "Silver!";
				sprite_star.color = new Color(0.7f, 0.7f, 0.7f);
				sprite_star.spriteId = miscFuncs.GetSpriteIDForModType(11);
			}
			else if(theHudScript.lastLevelAwardType == 4)
			{
				theText = "Bronze!";
				sprite_star.color = new Color(0.9f, 0.6f, 0.2f);
				sprite_star.spriteId = miscFuncs.GetSpriteIDForModType(11);
			}
		}
		else
		{
			// On a loss the star stays hidden and only this message is shown.
			theText = "Please\nTry\nAgain";
		}
		
		if(waitForTextReveal)
		{
			yield return new WaitForSeconds(0.66f);
		}

		textScript_starDescription.InstantlySetAndShowText(theText);
		
		if(theHudScript.levelWon == true)
		{
			sprite_star.renderer.enabled = true;
			slicedSprite_star.renderer.enabled = true;

			//Play music!
			if(waitForTextReveal)
			{
				// The sound and its 0.66 s wait both play only when the reveal has not been
				// skipped.
				theMainScript.PlayThisSound(3, true);
				yield return new WaitForSeconds(0.66f);
			}
		}
		yield return null;
	}

}
