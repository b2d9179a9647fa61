/*
 * A level-select button that stores a level number and shows a lock, text and star badge from the
 * integer P31Prefs stores under "level" plus that number.
 */
using UnityEngine;
 
public class ClickableLevelSelect_DR : Clickable
{
	public tk2dSprite starSprite;
	public tk2dSprite lockSprite;
	
	int associatedlevelNum;
	
	public int GetAssociatedlevelNum()
	{
		return associatedlevelNum;
	}
	
	/// <summary>
	/// Any stored value above 0 unlocks the level: the lock is hidden and the text is typed out.
	/// Otherwise the lock shows and three spaces are typed. For the badge, 3 or 4 is bronze, 5
	/// silver, 6 gold and 7 master; anything else hides the star. For example, a stored 5 gives
	/// unlocked text with a silver star.
	/// </summary>
	public void SetButtonInfoAndMakeVisible(int levelNum, string theText)
	{
		associatedlevelNum = levelNum;
		SetActiveAndVisible(true);
		
		if (P31Prefs.getInt("level" + associatedlevelNum) > 0)
		{
			lockSprite.renderer.enabled = false;

			textScript.SetFullText(theText);
			textScript.StartCoroutine(textScript.RevealText_TypingStyle());
		}
		else
		{
			lockSprite.renderer.enabled = true;			
			
			textScript.SetFullText("   ");
			textScript.StartCoroutine(textScript.RevealText_TypingStyle());
		}
		
		
		switch(P31Prefs.getInt("level" + associatedlevelNum))
		{
		case 3:
			EnableStarSprite_Bronze();
			break;
		case 4:
			EnableStarSprite_Bronze();
			break;
		case 5:
			EnableStarSprite_Silver();
			break;
		case 6:
			EnableStarSprite_Gold();
			break;
		case 7:
			EnableStarSprite_Master();
			break;
		default:
			HideStarSprite();
			break;
		}
	}
	
	public void HideStarSprite()
	{
		starSprite.renderer.enabled = false;
	}
	
	/// <summary>
	/// Bronze, silver and gold all use the "star_1" sprite and differ only in tint.
	/// </summary>
	public void EnableStarSprite_Bronze()
	{
		starSprite.renderer.enabled = true;
		starSprite.spriteId = starSprite.GetSpriteIdByName("star_1");
		starSprite.color = new Color(.9f, .5f, .15f);
	}
	
	public void EnableStarSprite_Silver()
	{
		starSprite.renderer.enabled = true;		
		starSprite.spriteId = starSprite.GetSpriteIdByName("star_1");
		starSprite.color = new Color(.85f, .85f, .95f);
	}
	
	public void EnableStarSprite_Gold()
	{
		starSprite.renderer.enabled = true;		
		starSprite.spriteId = starSprite.GetSpriteIdByName("star_1");
		starSprite.color = new Color(1f, 1f, .2f);
	}

	/// <summary>
	/// Master uses the "wings" sprite with the same tint as gold.
	/// </summary>
	public void EnableStarSprite_Master()
	{
		starSprite.renderer.enabled = true;
		starSprite.spriteId = starSprite.GetSpriteIdByName("wings");
		starSprite.color = new Color(1f, 1f, .2f);
	}
}
