using UnityEngine;
using System.Collections;

/// <summary>
/// Tactics and mods screen (menu 10): one option per unlocked tactic or mod with its level, the
/// equipped ones marked. The picked option shows its name, description and next level. Equip puts
/// it into the first empty of the five slots or takes it out; Upgrade buys its next level with RAM
/// after a confirm question.
/// </summary>
public class MenuSetScript_Stats_Manager_DR : MenuSetScript_DR
{
	public MenuOptionScript_DR[] menuOptionObjs;
	public GameObject marker_highlight;

	public TextScript_DR textScript_title;
	public TextScript_DR textScript_name;
	public TextScript_DR textScript_level;
	public TextScript_DR textScript_description;
	public TextScript_DR textScript_modifier;
	public TextScript_DR textScript_ram;

	public GameObject confirmWindow;
	public TextScript_DR textScript_cost;

	bool showingTactics = true;

	protected override void Start()
	{
		base.Start();
		theHudScript.SetStatsManagerMenu(this);
		showingTactics = theHudScript.IsASkillHighlighted();
		confirmWindow.SetActiveRecursively(false);
		textScript_title.InstantlySetAndShowText(showingTactics ? "Tactics" : "Mods");

		// The player's unlock checks decide which ids count, so the loop runs over every id.
		int maxType = showingTactics ? ItemType.SKILL_MAXOPTIONS : ItemType.MOD_MAXOPTIONS;
		int numShown = 0;
		for(int type = 1; type < maxType; type++)
		{
			if(IsUnlocked(type))
			{
				menuOptionObjs[numShown].type = type;
				numShown++;
			}
		}
		for(int i = numShown; i < menuOptionObjs.Length; i++)
		{
			menuOptionObjs[i].gameObject.SetActiveRecursively(false);
		}
		StartCoroutine(ShowOptions());
	}

	/// <summary>
	/// The options give their sprite the locked colour in their own Start, which runs after this
	/// menu's, so they are painted a frame later. The first option starts picked.
	/// </summary>
	IEnumerator ShowOptions()
	{
		yield return null;
		foreach(MenuOptionScript_DR option in menuOptionObjs)
		{
			if(option.gameObject.active)
			{
				option.sprite.spriteId = showingTactics ? miscFuncs.GetSpriteIDForSkillType(option.type) : miscFuncs.GetSpriteIDForModType(option.type);
				option.sprite.color = showingTactics ? miscFuncs.GetColorForSkillType(option.type) : miscFuncs.GetColorForModType(option.type);
				ShowOptionState(option);
			}
		}
		textScript_ram.InstantlySetAndShowText("RAM: " + thePlayerScript.GetRam());
		if(menuOptionObjs[0].gameObject.active)
		{
			HighlightOption(menuOptionObjs[0]);
		}
	}

	/// <summary>
	/// The picked option moves to the highlight marker, the others go home. Picking closes an open
	/// upgrade question, which was asked about the option picked before.
	/// </summary>
	public override void HighlightOption(Clickable option)
	{
		foreach(MenuOptionScript_DR opt in menuOptionObjs)
		{
			if(!opt.gameObject.active)		{ continue; }

			opt.isHighlighted = (opt == option);
			if(opt.isHighlighted)
			{
				highlightedOption = opt;
				opt.MoveToHighlightedPosition(marker_highlight.transform.position);
			}
			else
			{
				opt.MoveToHomePosition();
			}
		}
		confirmWindow.SetActiveRecursively(false);
		ShowHighlightedItem();
	}

	public void ComputeEquipItem()
	{
		// Nothing is picked while the mods page has no mods.
		if(highlightedOption == null)
		{
			theMainScript.PlayThisSound(SoundManager.SoundTypes.ERROR, true);
			return;
		}

		int type = highlightedOption.type;
		if(IsEquipped(type))
		{
			if(showingTactics)	{ thePlayerScript.RemoveActiveSkill(type); }
			else				{ thePlayerScript.RemoveActiveMod(type); }
			// Removing does not save by itself, unlike setting a slot.
			thePlayerScript.SavePlayerStats();
		}
		else
		{
			int slot = showingTactics ? thePlayerScript.GetEmptySkillSlot() : thePlayerScript.GetEmptyModSlot();
			// -1: all five slots are taken.
			if(slot < 0)
			{
				theMainScript.PlayThisSound(SoundManager.SoundTypes.ERROR, true);
				return;
			}
			if(showingTactics)	{ thePlayerScript.SetSkillActive(type, slot); }
			else				{ thePlayerScript.SetModActive(type, slot); }
		}
		ShowHighlightedItem();
	}

	public void UpgradeButtonPressed()
	{
		if(highlightedOption == null)
		{
			theMainScript.PlayThisSound(SoundManager.SoundTypes.ERROR, true);
			return;
		}

		int type = highlightedOption.type;
		if(IsMaxed(type))
		{
			textScript_cost.InstantlySetAndShowText("Already at the top level");
		}
		else
		{
			textScript_cost.InstantlySetAndShowText("Upgrade to level " + (GetLevel(type) + 1) + " for " + GetPurchaseCost(type)
				+ " RAM?\nYou have " + thePlayerScript.GetRam() + " RAM");
		}
		confirmWindow.SetActiveRecursively(true);
	}

	/// <summary>
	/// A maxed item or too little RAM gets the fail sound, and the question stays open.
	/// </summary>
	public void PurchaseConfirmed()
	{
		int type = highlightedOption.type;
		int cost = GetPurchaseCost(type);
		if(IsMaxed(type) || thePlayerScript.GetRam() < cost)
		{
			theMainScript.PlayThisSound(SoundManager.SoundTypes.ERROR, true);
			return;
		}

		thePlayerScript.GiveRam(-cost);
		// The increment saves the player's stats, the RAM just paid with them.
		if(showingTactics)	{ thePlayerScript.IncrementSkillLevel(type); }
		else				{ thePlayerScript.IncrementModLevel(type); }
		confirmWindow.SetActiveRecursively(false);
		ShowHighlightedItem();
	}

	public void PurchaseCancelled()
	{
		confirmWindow.SetActiveRecursively(false);
	}

	void ShowHighlightedItem()
	{
		int type = highlightedOption.type;
		int level = GetLevel(type);
		textScript_name.InstantlySetAndShowText(showingTactics ? miscFuncs.GetSkillName(type) : miscFuncs.GetModName(type));
		textScript_description.InstantlySetAndShowText(showingTactics ? miscFuncs.GetSkillDescription(type) : miscFuncs.GetModDescription(type));
		textScript_level.InstantlySetAndShowText("Level " + level + (IsEquipped(type) ? "\nEquipped" : string.Empty));
		if(IsMaxed(type))
		{
			textScript_modifier.InstantlySetAndShowText("Top level");
		}
		else
		{
			string nextModifier = showingTactics ? miscFuncs.GetSkillModifierText(type, level + 1) : miscFuncs.GetModModifierText(type, level + 1);
			textScript_modifier.InstantlySetAndShowText("Next level: " + nextModifier);
		}
		textScript_ram.InstantlySetAndShowText("RAM: " + thePlayerScript.GetRam());
		ShowOptionState(highlightedOption);
	}

	/// <summary>
	/// The level on the option, and its background in the equipped or not-equipped colour.
	/// </summary>
	void ShowOptionState(MenuOptionScript_DR option)
	{
		option.text_itemLevel.text = GetLevel(option.type).ToString();
		option.text_itemLevel.Commit();
		option.spriteSliced.color = IsEquipped(option.type) ? theHudScript.color_itemEquipped_bg : theHudScript.color_itemNotEquipped_bg;
	}

	bool IsUnlocked(int type)
	{
		return showingTactics ? thePlayerScript.IsSkillUnlocked(type) : thePlayerScript.IsModUnlocked(type);
	}

	bool IsEquipped(int type)
	{
		return showingTactics ? thePlayerScript.IsSkillActive(type) : thePlayerScript.IsModActive(type);
	}

	bool IsMaxed(int type)
	{
		return showingTactics ? thePlayerScript.IsSkillLevelMaxed(type) : thePlayerScript.IsModLevelMaxed(type);
	}

	int GetLevel(int type)
	{
		return showingTactics ? thePlayerScript.GetSkillLevel(type) : thePlayerScript.GetModLevel(type);
	}

	/// <summary>
	/// The cost functions read the item's current level themselves.
	/// </summary>
	int GetPurchaseCost(int type)
	{
		return showingTactics ? miscFuncs.GetSkillPurchaseCost(type) : miscFuncs.GetModPurchaseCost(type);
	}
}
