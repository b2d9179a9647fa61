/*
 * BattleTest starts a chosen level from the main menu as a player would, and reads the game state
 * and the tip on screen. The tests then check pausing by button, by Escape and by focus loss, the
 * one-second hold between pausing and resuming, help tips, the level 1 tutorial tips and story
 * screens. In the assertions, state 1 is play, 6 is pause, and 0 is a menu or story.
 */
using UnityEngine;
using Xunit;

/// <summary>Starts a level from the main menu as a player would, and reads the battle's state.</summary>
public abstract class BattleTest : GameTest
{
	protected static int State { get { return BaseObjectScript.theMainScript.gameState; } }

	/// <summary>Level N with the levels before it beaten: level select, tactics, then the battle (its story skipped).</summary>
	protected void StartLevel(int level, params (string key, int value)[] prefs)
	{
		(string, int)[] all = new (string, int)[level + prefs.Length];
		// Levels before the chosen one get status 3, the chosen one gets status 1, and the extra
		// prefs follow. For level 3 the array is level1 3, level2 3, level3 1, then the extra
		// prefs from index 3.
		for (int i = 1; i < level; i++) all[i - 1] = ("level" + i, 3);
		all[level - 1] = ("level" + level, 1);
		prefs.CopyTo(all, level);
		StartAtMainMenu(all);
		Click("button_Play");
		driver.Wait(3);
		Click("button_Level" + level);
		driver.Wait(3);
		// Next leaves the tactics screen for the battle. If the level has a story, it is skipped
		// so that play starts.
		Click("button_Next");
		driver.Wait(3);
		if (Driver.MenuOpen("MenuSet_Story"))
		{
			Click("button_Skip");
			driver.Wait(3);
		}
		Assert.Equal(1, State);
	}

	/// <summary>The tip panel on screen (the others wait off screen).</summary>
	protected static string ShownTip()
	{
		Transform container = GameObject.Find("toolTipContainer").transform;
		for (int i = 0; i < container.childCount; i++)
		{
			// Only the panel being shown sits at height 0. Its name without the instructions_
			// prefix is the tip's key, and null means no panel is shown.
			if (container.GetChild(i).localPosition.y == 0) return container.GetChild(i).name.Substring("instructions_".Length);
		}
		return null;
	}
}

/// <summary>Pause, options and quit from pause, help tips, the level 1 tutorial tips and story screens.</summary>
public class PauseHelpStoryTests : BattleTest
{
	[Fact]
	public void PauseButtonEscapeAndFocusLossPauseTheBattleAndResumeIt()
	{
		StartLevel(3);
		Click("button_Pause");
		driver.Wait(2);
		Assert.True(Driver.MenuOpen("MenuSet_Pause"));
		Assert.Equal(6, State);
		// While paused, the pause button is hidden, so no second pause can be clicked.
		Assert.Null(Driver.FindButton("button_Pause"));
		Click("button_Resume");
		driver.Wait(2);
		Assert.False(Driver.MenuOpen("MenuSet_Pause"));
		Assert.Equal(1, State);

		driver.Command("key Escape");
		driver.Wait(2);
		Assert.True(Driver.MenuOpen("MenuSet_Pause"));
		driver.Command("key Escape");
		driver.Wait(2);
		Assert.False(Driver.MenuOpen("MenuSet_Pause"));
		Assert.Equal(1, State);

		// Losing focus pauses the game too, without any click.
		driver.Focus(false);
		driver.Wait(1);
		Assert.True(Driver.MenuOpen("MenuSet_Pause"));
		Assert.Equal(6, State);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NoResumeWithinASecondOfPausing()
	{
		StartLevel(3);
		driver.Focus(false);
		driver.Wait(0.6f);
		// At 0.6 s after the pause, both Resume and Escape are ignored; at 1.3 s, Resume works.
		Click("button_Resume");
		driver.Key(KeyCode.Escape);
		driver.Wait(0.2f);
		Assert.True(Driver.MenuOpen("MenuSet_Pause"));
		Assert.Equal(6, State);
		driver.Wait(0.5f);
		Click("button_Resume");
		// Nor a pause by focus loss within a second of resuming.
		driver.Focus(false);
		driver.Wait(1);
		Assert.False(Driver.MenuOpen("MenuSet_Pause"));
		Assert.Equal(1, State);
		Assert.NotNull(Driver.FindButton("button_Pause"));

		// A help tip's OK within a second of pausing keeps the tip open until play can resume.
		driver.Focus(false);
		driver.Wait(0.2f);
		Click("button_Help");
		driver.Wait(0.45f);
		Click("button_Back");
		driver.Wait(0.3f);
		// The tip is still open 0.3 s after its OK. The second Back, after the hold, closes it and
		// play goes on.
		Assert.True(Driver.MenuOpen("MenuSet_Tooltip"));
		Click("button_Back");
		driver.Wait(2);
		Assert.Equal(1, State);
		Assert.NotNull(Driver.FindButton("button_Pause"));
	}

	[Fact]
	public void OptionsFromPauseReturnToPauseAndQuitGoesToTheMainMenu()
	{
		StartLevel(3);
		Click("button_Pause");
		driver.Wait(2);
		Click("button_Options");
		driver.Wait(2);
		Assert.True(Driver.MenuOpen("MenuSet_Options"));
		Click("button_Back");
		driver.Wait(2);
		Assert.True(Driver.MenuOpen("MenuSet_Pause"));
		Assert.Equal(6, State);
		// Quit closes the pause menu on its way to the main menu, and the state is 0 afterwards.
		Click("button_Quit");
		// Escape does not resume the pause menu that is closing.
		driver.Key(KeyCode.Escape);
		driver.Wait(3);
		Assert.True(Driver.MenuOpen("MenuSet_MainMenu"));
		Assert.Equal(0, State);
		Assert.Null(Driver.FindButton("button_Pause"));
	}

	[Fact]
	public void HelpShowsTheDragTipWithNavigationAndBackResumesPlay()
	{
		StartLevel(3);
		Click("button_Pause");
		driver.Wait(2);
		Click("button_Help");
		driver.Wait(2);
		Assert.False(Driver.MenuOpen("MenuSet_Pause"));
		Assert.Equal("howToDrag", ShownTip());
		// In a battle the drag tip has navigation, unlike the tutorial's drag tip.
		Assert.Equal("Next", Driver.ShownText("button_Next"));
		Click("button_Back");
		driver.Wait(2);
		Assert.False(Driver.MenuOpen("MenuSet_Tooltip"));
		Assert.Equal(1, State);
		Assert.NotNull(Driver.FindButton("button_Pause"));
	}

	[Fact]
	public void HelpOnACardLevelStartsAtTipOneAndStepsSkippingElevenAndWrapping()
	{
		StartLevel(5);
		Click("button_Pause");
		driver.Wait(2);
		Click("button_Help");
		driver.Wait(2);
		Assert.Equal("howToPlayCards", ShownTip());
		Click("button_Prev");
		Assert.Equal("skills_replay", ShownTip());
		Click("button_Next");
		Assert.Equal("howToPlayCards", ShownTip());
		// With howToPlayCards as tip 1, nine Nexts reach tip 10, enemyTiles_damaged. The next Next
		// skips tip 11 and lands on enemyTiles_health, and Prev skips it on the way back. Prev
		// from tip 1 wraps to the last tip, skills_replay.
		for (int i = 1; i < 10; i++) Click("button_Next");
		Assert.Equal("enemyTiles_damaged", ShownTip());
		Click("button_Next");
		Assert.Equal("enemyTiles_health", ShownTip());
		Click("button_Prev");
		Assert.Equal("enemyTiles_damaged", ShownTip());
	}

	[Fact]
	public void LevelOneTutorialShowsTheDragTipThenTheMissileTipWithoutNavigation()
	{
		StartAtMainMenu();
		Click("button_Play");
		driver.Wait(3);
		Click("button_Skip");
		driver.Wait(3);
		Assert.Equal("howToDrag", ShownTip());
		// The tutorial tips show no Next button and no pause button, and each Back moves on to the
		// next tip.
		Assert.Null(Driver.FindButton("button_Next"));
		Assert.Null(Driver.FindButton("button_Pause"));
		Click("button_Back");
		driver.Wait(2);
		Assert.Equal("missiles", ShownTip());
		Click("button_Back");
		driver.Wait(2);
		Assert.False(Driver.MenuOpen("MenuSet_Tooltip"));
		Assert.Equal(1, State);
		Assert.NotNull(Driver.FindButton("button_Pause"));
	}

	[Fact]
	public void TheBoardsPauseButtonThatATipShowsOverThePauseMenuDoesNothing()
	{
		StartAtMainMenu();
		Click("button_Play");
		driver.Wait(3);
		Click("button_Skip");
		driver.Wait(3);
		Click("button_Back");
		driver.Wait(2);
		Assert.Equal("missiles", ShownTip());
		// After Escape and the wait, clicking the board's pause button is expected to leave the
		// pause menu open, and Resume then returns to play.
		driver.Key(KeyCode.Escape);
		driver.Wait(3);
		Click("button_Pause");
		driver.Wait(1);
		Assert.True(Driver.MenuOpen("MenuSet_Pause"));
		Click("button_Resume");
		driver.Wait(2);
		Assert.Equal(1, State);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StoriesHoldPlayAndTheEndScreenUntilClosed()
	{
		StartAtMainMenu(("level1", 3), ("level2", 1));
		Click("button_Play");
		driver.Wait(3);
		Click("button_Level2");
		driver.Wait(3);
		Click("button_Next");
		driver.Wait(5);
		Assert.True(Driver.MenuOpen("MenuSet_Story"));
		// The story holds the battle at state 0 until Back closes it.
		Assert.Equal(0, State);
		Click("button_Back");
		driver.Wait(3);
		Assert.False(Driver.MenuOpen("MenuSet_Story"));
		Assert.Equal(1, State);

		// Level 9 closes with a story: the end screen waits for it, and Escape can't pause over it.
		StartLevel(9);
		// Damage of 999 ends level 9, and its closing story comes before the level end screen.
		BaseObjectScript.theOpponentScript.Damage(999, 1);
		driver.Wait(2);
		Assert.True(Driver.MenuOpen("MenuSet_Story"));
		driver.Key(KeyCode.Escape);
		driver.Wait(5);
		Assert.False(Driver.MenuOpen("MenuSet_Pause"));
		Assert.False(Driver.MenuOpen("MenuSet_LevelEnd"));
		Click("button_Skip");
		driver.Wait(3);
		Assert.True(Driver.MenuOpen("MenuSet_LevelEnd"));
	}
}
