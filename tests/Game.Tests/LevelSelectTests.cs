/*
 * Checks the level select screen on a save with levels 1 to 12 beaten and 13 new: which opponent's
 * page opens, the locks, labels, medals and launch code shown on its buttons, paging with Next and
 * Prev, and the difficulty cycle. Each test starts through OpenLevelSelect and finds buttons by
 * the name button_Level plus the level number.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest
{
	/// <summary>Levels 1..12 beaten with these statuses, level 13 new: opponent 2's page opens.</summary>
	static readonly (string, int)[] Beaten12 = { ("level1", 3), ("level2", 3), ("level3", 4), ("level4", 5),
		("level5", 6), ("level6", 7), ("level7", 3), ("level8", 4), ("level9", 5), ("level10", 6), ("level11", 7),
		("level12", 3), ("level13", 1) };

	/// <summary>
	/// Level 1 is beaten in Beaten12, so Play opens level select instead of the tutorial's story.
	/// </summary>
	void OpenLevelSelect()
	{
		StartAtMainMenu(Beaten12);
		Click("button_Play");
		driver.Wait(3);
		Assert.True(Driver.MenuOpen("MenuSet_LevelSelect"));
	}

	static ClickableLevelSelect_DR Level(int num)
	{
		return GameObject.Find("button_Level" + num).GetComponent<ClickableLevelSelect_DR>();
	}

	/// <summary>
	/// Reads the star's sprite name, looked up through the shared name table in tk2dBaseSprite, and
	/// its red channel: status 5 reads "star_1 0.85", and a hidden star reads "none".
	/// </summary>
	static string Medal(int num)
	{
		tk2dSprite star = Level(num).starSprite;
		return star.renderer.enabled ? tk2dBaseSprite.GetSpriteName(star.spriteId) + " " + star.color.r : "none";
	}

	[Fact]
	public void PlayBeforeLevelOneIsBeatenStartsTheTutorialWithItsStory()
	{
		StartAtMainMenu();
		Click("button_Play");
		driver.Wait(2);
		Assert.False(Driver.MenuOpen("MenuSet_LevelSelect"));
		Assert.True(Driver.MenuOpen("MenuSet_Story"));
		Assert.Equal(1, BaseObjectScript.theHudScript.GetCurrentLevelNum());
	}

	[Fact]
	public void PlayAfterLevelOneShowsTheCurrentOpponentsPageAndALevelOpensTactics()
	{
		OpenLevelSelect();
		// Button numbers are level numbers, so opponent 2's page holds levels 10 to 13 as 2-1 to
		// 2-4. Level 14, one past the newest, shows a blank label and its lock.
		Assert.Equal(new[] { "2-1", "2-2", "2-3", "2-4" }, new[] { 10, 11, 12, 13 }.Select(n => Driver.ShownText("button_Level" + n)));
		Assert.Equal("   ", Level(14).textMesh.text);
		Assert.True(Level(14).lockSprite.renderer.enabled);
		Assert.False(Level(13).lockSprite.renderer.enabled);
		Assert.Equal("New", Driver.Plain(Level(13).specialTextMesh.text));
		Assert.True(Level(13).specialTextMesh.gameObject.active);
		Assert.False(Level(12).specialTextMesh.gameObject.active);

		string code = Driver.ShownText("text_launchCode");
		// The code is the prefix plus ten characters, the first two of them fixed, and it changes
		// within half a second.
		Assert.StartsWith("Launch Code:\nBR", code);
		Assert.Equal("Launch Code:\n".Length + 10, code.Length);
		driver.Wait(0.5f);
		Assert.NotEqual(code, Driver.ShownText("text_launchCode"));

		Click("button_Level11");
		driver.Wait(3);
		Assert.True(Driver.MenuOpen("MenuSet_Stats_Manager"));
		Assert.False(Driver.MenuOpen("MenuSet_LevelSelect"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MedalsFollowTheSavedStatus()
	{
		OpenLevelSelect();
		// Statuses from Beaten12: 6 gives star_1 at red 1, 7 gives wings, 3 gives star_1 at 0.9,
		// and 1, a new level, gives no medal. On opponent 1's page, statuses 4 and 5 give 0.9 and
		// 0.85.
		Assert.Equal("star_1 1", Medal(10));
		Assert.Equal("wings 1", Medal(11));
		Assert.Equal("star_1 0.9", Medal(12));
		Assert.Equal("none", Medal(13));
		Click("button_Prev");
		driver.Wait(2);
		Assert.Equal("star_1 0.9", Medal(3));
		Assert.Equal("star_1 0.85", Medal(4));
	}

	[Fact]
	public void NextGoesOnlyToAnUnlockedOpponentAndALockedNextIsMarked()
	{
		OpenLevelSelect();
		MenuSetScript_LevelSelect_DR menu = GameObject.Find("MenuSet_LevelSelect").GetComponent<MenuSetScript_LevelSelect_DR>();
		// Opponent 2 has no unlocked next page here, so Next is marked and clicking it leaves the
		// page on 2-1.
		Assert.True(menu.button_next.specialSprite.renderer.enabled);
		Click("button_Next");
		driver.Wait(2);
		Assert.Equal(2, BaseObjectScript.theHudScript.GetCurrentEnemyNum());
		Assert.Equal("2-1", Driver.ShownText("button_Level10"));

		Click("button_Prev");
		driver.Wait(2);
		Assert.Equal("1-8", Driver.ShownText("button_Level9"));
		Assert.False(menu.button_next.specialSprite.renderer.enabled);
		Click("button_Prev");
		driver.Wait(2);
		Assert.Equal("0-1", Driver.ShownText("button_Level1"));
		Assert.Equal("Tutorial", Driver.Plain(Level(1).specialTextMesh.text));
		Assert.Null(Driver.FindButton("button_Prev"));
		Assert.Null(Driver.FindButton("button_Level2"));
		Click("button_Next");
		driver.Wait(2);
		Assert.Equal("1-1", Driver.ShownText("button_Level2"));
	}

	[Fact]
	public void ALockedLevelButtonDoesNothing()
	{
		OpenLevelSelect();
		int seen = AudioSource.playLog.Count;
		Click("button_Level14");
		driver.Wait(3);
		Assert.True(Driver.MenuOpen("MenuSet_LevelSelect"));
		Assert.False(Driver.MenuOpen("MenuSet_Stats_Manager"));
		// Only sounds played after the click are checked, so an earlier sfx_13 can't make this
		// pass.
		Assert.Contains("sfx_13", AudioSource.playLog.Skip(seen));
	}

	[Fact]
	public void DifficultyButtonCyclesAndLabelsTheDifficulty()
	{
		OpenLevelSelect();
		Assert.Equal("NORMAL\nDIFFICULTY", Driver.ShownText("button_Difficulty"));
		Click("button_Difficulty");
		Assert.Equal("HARD\nDIFFICULTY", Driver.ShownText("button_Difficulty"));
		Click("button_Difficulty");
		Assert.Equal("INSANE\nDIFFICULTY", Driver.ShownText("button_Difficulty"));
		Click("button_Difficulty");
		Assert.Equal("NORMAL\nDIFFICULTY", Driver.ShownText("button_Difficulty"));
		// Three clicks go round all three difficulties, so the saved value is back at 0.
		Assert.Equal(0, P31Prefs.getInt("difficulty"));
	}
}
