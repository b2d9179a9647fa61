/*
 * Drives the stats manager screen by UI clicks from preset prefs, covering equipping, unequipping,
 * RAM-priced upgrades, refusals and Next/Prev navigation. OpenTactics opens the tactics page of
 * level 2. FailSoundOn tells whether a single click played the refusal clip.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StatsManagerTests : GameTest
{
	/// <summary>Level 1 beaten, level 2 new: Play, then level 2's button opens the tactics screen.</summary>
	void OpenTactics(params (string key, int value)[] prefs)
	{
		// The level prefs are appended after the caller's pairs, so each test only lists what it
		// adds.
		StartAtMainMenu(prefs.Concat(new[] { ("level1", 3), ("level2", 1) }).ToArray());
		Click("button_Play");
		driver.Wait(3);
		Click("button_Level2");
		driver.Wait(3);
		Assert.Equal("Tactics", Driver.ShownText("text_title"));
	}

	bool FailSoundOn(string button)
	{
		// Only clips played after this point are searched, so earlier plays of the same clip from
		// setup or previous clicks do not count.
		int seen = AudioSource.playLog.Count;
		Click(button);
		return AudioSource.playLog.Skip(seen).Contains("sfx_13");
	}

	static MenuOptionScript_DR Option(string name)
	{
		return GameObject.Find(name).GetComponent<MenuOptionScript_DR>();
	}

	[Fact]
	public void EquipAndUpgradeATacticThenModsThenNextStartsTheLevel()
	{
		// Tactic 6 at level 2 with 400 RAM. The upgrade to level 3 costs 350, so it succeeds and
		// leaves 400 - 350 = 50 RAM.
		OpenTactics(("skillLevels6", 2), ("modLevels3", 1), ("ram", 400));
		Assert.Equal("Missile Extraction", Driver.ShownText("text_name"));
		Assert.Equal("2", Option("slot_1").text_itemLevel.text);
		// Only one tactic is owned here, so no second slot button is built.
		Assert.Null(Driver.FindButton("slot_2"));

		Click("slot_1");
		Assert.Equal("Peace", Driver.ShownText("text_name"));
		Assert.Equal("Next level: 40 Dmg to enemy tiles", Driver.ShownText("text_modifier"));
		Click("button_Equip");
		Assert.Equal("Level 2\nEquipped", Driver.ShownText("text_level"));
		// Equipping saves tactic 6 into the first free active slot pref.
		Assert.Equal(6, P31Prefs.getInt("activeSkills0"));
		Assert.Equal(BaseObjectScript.theHudScript.color_itemEquipped_bg, Option("slot_1").spriteSliced.color);

		Click("button_Upgrade");
		Assert.Equal("Upgrade to level 3 for 350 RAM?\nYou have 400 RAM", Driver.ShownText("text_cost"));
		Click("button_ConfirmUpgrade");
		Assert.Null(Driver.FindButton("button_ConfirmUpgrade"));
		Assert.Equal("3", Option("slot_1").text_itemLevel.text);
		Assert.Equal(3, P31Prefs.getInt("skillLevels6"));
		Assert.Equal(50, P31Prefs.getInt("ram"));

		// A mod level is set, so Next goes through the Mods page before the level starts, and Prev
		// returns to Tactics.
		Click("button_Next");
		driver.Wait(2);
		Assert.Equal("Mods", Driver.ShownText("text_title"));
		Assert.Equal("Funding", Driver.ShownText("text_name"));
		Click("button_Prev");
		driver.Wait(2);
		Assert.Equal("Tactics", Driver.ShownText("text_title"));
		Click("button_Next");
		driver.Wait(2);
		Click("button_Next");
		driver.Wait(2);
		Assert.False(Driver.MenuOpen("MenuSet_Stats_Manager"));
		Assert.True(Driver.MenuOpen("MenuSet_Story"));
		Assert.Equal(2, BaseObjectScript.theHudScript.GetCurrentLevelNum());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WithoutModsNextStartsTheLevelAndPrevGoesBackToLevelSelect()
	{
		// With no mods, a single Next starts the level and Prev leaves for level select.
		OpenTactics();
		Click("button_Prev");
		driver.Wait(3);
		Assert.True(Driver.MenuOpen("MenuSet_LevelSelect"));
		Click("button_Level2");
		driver.Wait(3);
		Click("button_Next");
		driver.Wait(2);
		Assert.True(Driver.MenuOpen("MenuSet_Story"));
		Assert.False(Driver.MenuOpen("MenuSet_Stats_Manager"));
	}

	[Fact]
	public void EquipIsRefusedWhenAllFiveSlotsAreFull()
	{
		// All five active slots already hold tactics 1–5, so equipping tactic 6 (Peace) has no
		// room and must leave every pref unchanged.
		OpenTactics(("skillLevels1", 1), ("skillLevels2", 1), ("skillLevels4", 1), ("skillLevels5", 1), ("skillLevels6", 1),
			("activeSkills0", 1), ("activeSkills1", 2), ("activeSkills2", 3), ("activeSkills3", 4), ("activeSkills4", 5));
		Click("slot_5");
		Assert.Equal("Peace", Driver.ShownText("text_name"));
		Assert.True(FailSoundOn("button_Equip"));
		Assert.False(BaseObjectScript.thePlayerScript.IsSkillActive(6));
		Assert.Equal(5, P31Prefs.getInt("activeSkills4"));
		Assert.Equal("Level 1", Driver.ShownText("text_level"));
	}

	[Fact]
	public void EquipOnAnEquippedItemUnequipsItAndSavesTheSlot()
	{
		// The equipped tactic sits in active pref index 2 but shows in slot_0. Unequipping writes
		// 0 back to that same pref index.
		OpenTactics(("activeSkills2", 3));
		Assert.Equal("Level 1\nEquipped", Driver.ShownText("text_level"));
		Click("button_Equip");
		Assert.Equal("Level 1", Driver.ShownText("text_level"));
		Assert.Equal(0, P31Prefs.getInt("activeSkills2"));
		Assert.Equal(BaseObjectScript.theHudScript.color_itemNotEquipped_bg, Option("slot_0").spriteSliced.color);
	}

	[Fact]
	public void UpgradeWithTooLittleRamIsRefusedAndCancelClosesTheQuestion()
	{
		OpenTactics();
		Click("button_Upgrade");
		// The default 100 RAM is below the 150 cost, so confirming plays the refusal clip and
		// leaves the level and RAM as they were.
		Assert.Equal("Upgrade to level 2 for 150 RAM?\nYou have 100 RAM", Driver.ShownText("text_cost"));
		Assert.True(FailSoundOn("button_ConfirmUpgrade"));
		Assert.Equal(1, BaseObjectScript.thePlayerScript.GetSkillLevel(3));
		Assert.Equal(100, BaseObjectScript.thePlayerScript.GetRam());
		Click("button_Cancel");
		Assert.Null(Driver.FindButton("button_ConfirmUpgrade"));
		Assert.Null(Driver.ShownText("text_cost"));
	}

	[Fact]
	public void MaxedModCannotBeUpgraded()
	{
		// Mod 5 at level 7 is shown as top level. Even with 5000 RAM, confirming is refused and
		// nothing is spent.
		OpenTactics(("modLevels5", 7), ("ram", 5000));
		Click("button_ManageMods");
		driver.Wait(2);
		Assert.Equal("Wellness", Driver.ShownText("text_name"));
		Assert.Equal("Top level", Driver.ShownText("text_modifier"));
		Click("button_Upgrade");
		Assert.Equal("Already at the top level", Driver.ShownText("text_cost"));
		Assert.True(FailSoundOn("button_ConfirmUpgrade"));
		Assert.Equal(7, BaseObjectScript.thePlayerScript.GetModLevel(5));
		Assert.Equal(5000, BaseObjectScript.thePlayerScript.GetRam());
	}
}
