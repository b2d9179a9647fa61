using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Tactics in battle: the tactic buttons, their cost, and the destroy windows.</summary>
public class TacticsTests : BoardTest
{
	static int Count(char kind) { return Cells().SelectMany(r => r).Count(c => c[0] == kind); }

	[Fact]
	public void EquippedTacticsArePaidWithMoneyAndDoWhatTheySay()
	{
		// The lucky mod (level 7) starts the battle with 75 more money; with a mod, Next leads
		// through the mods page.
		StartAtMainMenu(("level1", 3), ("level2", 1),
			("skillLevels" + ItemType.SKILL_BOMBER, 2), ("activeSkills0", ItemType.SKILL_BOMBER),
			("skillLevels" + ItemType.SKILL_RADAR_TO_HEALTH, 7), ("activeSkills1", ItemType.SKILL_RADAR_TO_HEALTH),
			("skillLevels" + ItemType.SKILL_MONEY_TO_MISSILES, 7), ("activeSkills2", ItemType.SKILL_MONEY_TO_MISSILES),
			("skillLevels" + ItemType.SKILL_HEALTH_EXTRACT, 6), ("activeSkills3", ItemType.SKILL_HEALTH_EXTRACT),
			("modLevels" + ItemType.MOD_ENDGAME_MONEY, 7), ("activeMods0", ItemType.MOD_ENDGAME_MONEY),
			("modLevels" + ItemType.MOD_HEALTH_BONUS, 5), ("activeMods1", ItemType.MOD_HEALTH_BONUS));
		Click("button_Play");
		driver.Wait(3);
		Click("button_Level2");
		driver.Wait(3);
		Click("button_Next");
		driver.Wait(3);
		Click("button_Next");
		driver.Wait(3);
		Click("button_Skip");
		driver.Wait(3);
		Assert.Equal("Bomber\n$20", Driver.ShownText("button_Skill_slot0"));
		Assert.Equal("Radar To Health\n$35", Driver.ShownText("button_Skill_slot1"));
		Assert.Equal("Money To Missiles\n$35", Driver.ShownText("button_Skill_slot2"));
		Assert.Equal("Health Extraction\n$28", Driver.ShownText("button_Skill_slot3"));
		Assert.Null(Driver.FindButton("button_Skill_slot4"));
		Assert.Equal(100, Player.GetMoney());

		// Bomber: its power (5 at level 2) straight at the opponent.
		Click("button_Skill_slot0");
		driver.Wait(2);
		Assert.Equal(25, Opponent.health);
		Assert.Equal(80, Player.GetMoney());

		// The conversions: every radar tile becomes health, every money tile a missile.
		int numHealth = Count('H') + Count('R');
		Click("button_Skill_slot1");
		Assert.Equal(0, Count('R'));
		Assert.Equal(numHealth, Count('H'));
		int numMissiles = Count('M') + Count('$');
		Click("button_Skill_slot2");
		Assert.Equal(0, Count('$'));
		Assert.Equal(numMissiles, Count('M'));

		Assert.Equal(10, Player.GetMoney());
		// Healthy Bonus (power 100) pays for health that a full bar turns away.
		Player.GiveHealth(7);
		Assert.Equal(17, Player.GetMoney());
		Assert.Equal(3, Player.numTacticsUsed);
		// Using tactics takes no turn.
		Assert.Equal(0, Board.numTurnsTaken);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ATacticTheMoneyCannotPayIsGreyedAndRefusedWithTheFailSound()
	{
		StartLevel(2, ("skillLevels" + ItemType.SKILL_PEACE, 2), ("activeSkills0", ItemType.SKILL_PEACE));
		tk2dSprite icon = Driver.FindButton("button_Skill_slot0").sprite;
		string board = Driver.BoardText();
		Assert.Equal(25, Player.GetMoney());
		Assert.Equal(Color.gray, icon.color);

		Click("button_Skill_slot0");
		Assert.Equal("sfx_13", AudioSource.playLog.Last());
		Assert.Equal(1, AudioSource.playLog.Count(s => s == "sfx_13"));
		Assert.Equal(25, Player.GetMoney());
		Assert.Equal(0, Player.numTacticsUsed);
		Assert.Equal(board, Driver.BoardText());

		// With the price in hand the icon lights and peace hits every enemy tile for 25.
		string[][] before = Cells();
		Assert.Contains(before.SelectMany(r => r), IsEnemy);
		Player.GiveMoney(10);
		Assert.Equal(Color.white, icon.color);
		Click("button_Skill_slot0");
		Assert.Equal(0, Player.GetMoney());
		Assert.Equal(1, Player.numTacticsUsed);
		string[][] after = Cells();
		foreach ((int r, int c) t in All().Where(t => IsEnemy(before[t.r][t.c])))
		{
			int left = Potency(before[t.r][t.c]) - 25;
			Assert.Equal(left > 0 ? "m" + left + "/" + Lifetime(before[t.r][t.c]) : null, IsEnemy(after[t.r][t.c]) ? after[t.r][t.c] : null);
		}
	}

	[Fact]
	public void TheDestroyWindowIsCancelledUnpaidOrTakesTheTappedRow()
	{
		StartLevel(2, ("skillLevels" + ItemType.SKILL_GRENADE, 2), ("activeSkills0", ItemType.SKILL_GRENADE),
			("skillLevels" + ItemType.SKILL_TANK, 2), ("activeSkills1", ItemType.SKILL_TANK));
		string[][] before = Cells();

		Click("button_Skill_slot0");
		driver.Wait(1);
		Assert.True(Driver.MenuOpen("MenuSet_Destroy"));
		Assert.Null(Driver.FindButton("button_Skill_slot1"));
		Click("button_Back");
		driver.Wait(1);
		Assert.False(Driver.MenuOpen("MenuSet_Destroy"));
		Assert.NotNull(Driver.FindButton("button_Skill_slot1"));
		// A tap after the cancel destroys nothing.
		driver.Command("drag 2,2");
		Assert.Equal(25, Player.GetMoney());
		Assert.Equal(0, Player.numTacticsUsed);
		Assert.Equal(before, Cells());

		// The tank takes the tapped tile's row: enemy tiles there take 25, the rest are replaced.
		int row = All().Where(t => IsEnemy(before[t.r][t.c])).Select(t => t.r).First();
		Click("button_Skill_slot1");
		driver.Wait(1);
		driver.Command("drag " + row + ",0");
		driver.Wait(1);
		Assert.False(Driver.MenuOpen("MenuSet_Destroy"));
		Assert.Equal(0, Player.GetMoney());
		Assert.Equal(1, Player.numTacticsUsed);
		string[][] after = Cells();
		for (int r = 0; r < 6; r++)
		{
			if (r != row) Assert.Equal(before[r], after[r]);
		}
		foreach (int c in Enumerable.Range(0, 6).Where(c => IsEnemy(before[row][c])))
		{
			int left = Potency(before[row][c]) - 25;
			Assert.Equal(left > 0 ? "m" + left + "/" + Lifetime(before[row][c]) : null, IsEnemy(after[row][c]) ? after[row][c] : null);
		}
	}
}
