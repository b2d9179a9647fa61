using UnityEngine;
using Xunit;

/// <summary>The end of a level: results, RAM and its bonuses, medal, saved status, unlocks, next, replay and exit.</summary>
public class EndLevelTests : BattleTest
{
	/// <summary>
	/// Kills the opponent, after hurting the player first if asked so the medal drops. The 3 s lets
	/// a closing story appear, and the 14 s lets the end screen finish typing its texts.
	/// </summary>
	void Win(int damageFirst = 0)
	{
		if (damageFirst > 0) BaseObjectScript.thePlayerScript.Damage(damageFirst, 1);
		BaseObjectScript.theOpponentScript.Damage(999, 1);
		driver.Wait(3);
		if (Driver.MenuOpen("MenuSet_Story")) Click("button_Skip");
		driver.Wait(14);
		Assert.True(Driver.MenuOpen("MenuSet_LevelEnd"));
	}

	/// <summary>
	/// Back into battle on the same level, skipping its story if it opens with one.
	/// </summary>
	void Replay()
	{
		Click("button_ReplayLevel");
		driver.Wait(4);
		if (Driver.MenuOpen("MenuSet_Story")) Click("button_Skip");
		driver.Wait(3);
		Assert.Equal(1, State);
	}

	[Fact]
	public void FirstClearAtFullHealthShowsResultsSavesRewardsAndNextGoesToTactics()
	{
		StartLevel(4);
		Win();
		Assert.Equal("SIMULATION SUCCESSFUL", Driver.ShownText("text_complete"));
		Assert.Equal("Level: 1-3 (NORMAL)", Driver.ShownText("text_levelName"));
		Assert.Equal("Nukes Launched: 0", Driver.ShownText("text_numMissiles"));
		Assert.Equal("Turns Taken: 0", Driver.ShownText("text_numTurns"));
		Assert.Equal("Longest Chain: 0 Tiles", Driver.ShownText("text_longestChain"));
		// 100 base + 100 first win + 10 full health = 210, added to the 100 a fresh save starts
		// with, so 310 is saved.
		Assert.Equal("RAM Acquired: 210kB\n     (+100kB First Win Bonus)\n     (+10kB Full Health Bonus)", Driver.ShownText("text_ramGained"));
		Assert.Equal("Gold!", Driver.ShownText("text_starDescription"));
		Assert.Equal("New Tactic\nAvailable!", Driver.ShownText("text_unlockedItem"));
		Assert.Equal("Tank", Driver.ShownText("text_unlockedDescription"));
		Assert.Equal(310, P31Prefs.getInt("ram"));
		// A gold win saves status 6 for this level and marks the next one new (1).
		Assert.Equal(6, P31Prefs.getInt("level4"));
		Assert.Equal(1, P31Prefs.getInt("level5"));
		Assert.Equal(1, P31Prefs.getInt("skillLevels" + ItemType.SKILL_TANK));

		Click("button_Next");
		driver.Wait(3);
		Assert.True(Driver.MenuOpen("MenuSet_Stats_Manager"));
		Assert.Equal(5, BaseObjectScript.theHudScript.GetCurrentLevelNum());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AReplayedWinGetsNoFirstWinBonusAndKeepsTheBetterStatus()
	{
		StartLevel(3);
		Win();
		Replay();
		Win(20);
		Assert.Equal("RAM Acquired: 100kB", Driver.ShownText("text_ramGained"));
		Assert.Equal("Bronze!", Driver.ShownText("text_starDescription"));
		Assert.Equal(6, P31Prefs.getInt("level3"));
		// The starting 100, then the first win's 210, then 100 for the replay taken at 20 damage.
		Assert.Equal(100 + 210 + 100, P31Prefs.getInt("ram"));
	}

	[Fact]
	public void MedalFollowsHealthAndDamageAndHardPaysHalfMore()
	{
		StartLevel(2, ("difficulty", 1));
		Win();
		Assert.Equal("Master!", Driver.ShownText("text_starDescription"));
		// Hard pays half more: 210 × 1.5 = 315.
		Assert.StartsWith("RAM Acquired: 315kB", Driver.ShownText("text_ramGained"));
		Replay();
		Win(10);
		Assert.Equal("Silver!", Driver.ShownText("text_starDescription"));
		Replay();
		BaseObjectScript.thePlayerScript.Damage(10, 1);
		// Damage healed back to full before the win still gets gold, not silver.
		BaseObjectScript.thePlayerScript.GiveHealth(10);
		Win();
		Assert.Equal("Gold!", Driver.ShownText("text_starDescription"));
		// The first win's master status (7) is kept over the later silver and gold.
		Assert.Equal(7, P31Prefs.getInt("level2"));
	}

	[Fact]
	public void ALossGivesAFifthOfTheRamNoNextButtonAndNoUnlock()
	{
		StartLevel(3);
		int opponentHealth = BaseObjectScript.theOpponentScript.health;
		BaseObjectScript.theObjectsControllerScript.AttackOpponent(5, 1f, 1f);
		BaseObjectScript.thePlayerScript.Damage(999, 1);
		driver.Wait(1);
		Assert.Null(Driver.FindButton("button_Pause"));
		// A key while the end screen comes in skips the typing: each text shows at once.
		while (!Driver.MenuOpen("MenuSet_LevelEnd")) driver.Wait(0.1f);
		driver.Key(KeyCode.Space);
		driver.Wait(14);
		Assert.Equal("SIMULATION FAILED", Driver.ShownText("text_complete"));
		// A fifth of the 100 base with no bonuses, so 100 + 20 = 120 is saved.
		Assert.Equal("RAM Acquired: 20kB", Driver.ShownText("text_ramGained"));
		Assert.Equal("Please\nTry\nAgain", Driver.ShownText("text_starDescription"));
		Assert.Null(Driver.FindButton("button_Next"));
		Assert.Equal(120, P31Prefs.getInt("ram"));
		Assert.Equal(1, P31Prefs.getInt("level3"));
		Assert.Equal(0, P31Prefs.getInt("level4"));
		// The attack still on its way when the level was lost never lands.
		Assert.Equal(opponentHealth, BaseObjectScript.theOpponentScript.health);

		Click("button_Exit");
		driver.Wait(3);
		Assert.True(Driver.MenuOpen("MenuSet_LevelSelect"));
		Assert.Equal(0, State);
	}

	[Fact]
	public void NextAfterAnOpponentsLastLevelOpensLevelSelectOnTheNextOpponent()
	{
		// Level 9 is opponent 1's last (1-8), so winning it unlocks level 10, which is 2-1.
		StartLevel(9);
		Win();
		Assert.Equal("You Found Part\nOf the\nLaunch Code", Driver.ShownText("text_unlockedItem"));
		Click("button_Next");
		driver.Wait(3);
		Assert.True(Driver.MenuOpen("MenuSet_LevelSelect"));
		Assert.Equal(2, BaseObjectScript.theHudScript.GetCurrentEnemyNum());
		Assert.Equal(1, P31Prefs.getInt("level10"));
	}
}
