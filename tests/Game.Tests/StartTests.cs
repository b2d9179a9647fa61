/*
 * Starts the game and checks the intro, where the loading text is empty and the level1 pref reads
 * 2, then the main menu, where menu music plays and the achievement and leaderboard buttons are
 * absent.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartShowsIntroThenMainMenuWithMusicAndServiceButtonsHidden()
	{
		StartGame();
		driver.Wait(4);
		Assert.True(Driver.MenuOpen("MenuSet_Intro"));
		Assert.Equal("", Driver.ShownText("text_loading"));
		Assert.Equal(2, P31Prefs.getInt("level1"));

		Click("button_GoToMain");
		driver.Wait(3);
		Assert.False(Driver.MenuOpen("MenuSet_Intro"));
		Assert.True(Driver.MenuOpen("MenuSet_MainMenu"));
		Assert.Equal("Play", Driver.ShownText("button_Play"));
		Assert.Equal("Quit", Driver.ShownText("button_Quit"));
		Assert.Contains("music_menu", AudioSource.playLog);
		// FindButton returning null means these buttons must not exist at all.
		Assert.Null(Driver.FindButton("button_Achievements"));
		Assert.Null(Driver.FindButton("button_Leaderboards"));
		Assert.Empty(Engine.Errors);
	}
}
