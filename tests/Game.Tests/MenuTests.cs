/*
 * Drives the main menu's options, reset, about and quit screens from a fresh save. The tests read
 * button labels, the saved prefs through P31Prefs, AudioSource.playLog for sounds and
 * Application.openedURLs for links.
 */
using UnityEngine;
using Xunit;

/// <summary>Options, reset, about, links, the sign-in service buttons and quit.</summary>
public class MenuTests : GameTest
{
	void OpenOptions()
	{
		StartAtMainMenu();
		Click("button_Options");
		driver.Wait(2);
	}

	[Fact]
	public void OptionsToggleMusicSoundAndScanLinesAndSaveThem()
	{
		OpenOptions();
		Assert.Equal("Music: 100%", Driver.ShownText("button_Music"));
		Click("button_Music");
		Assert.Equal("Music: Off", Driver.ShownText("button_Music"));
		// Off is saved apart from the volume, so pressing Up afterwards turns music back on at
		// 100%.
		Assert.Equal(1, P31Prefs.getInt("musicOff"));
		Click("button_Music_Up");
		Assert.Equal("Music: 100%", Driver.ShownText("button_Music"));
		Click("button_Sound_Down");
		Click("button_Sound_Down");
		// Each step is 10%: two Downs from 100% give 80%, which is read back as 0.8 to three
		// decimal places.
		Assert.Equal("Sound: 80%", Driver.ShownText("button_Sound"));
		Assert.Equal(0.8f, BaseObjectScript.theMainScript.GetSoundVolume(), 3);
		Click("button_Sound");
		Assert.Equal("Sound: Off", Driver.ShownText("button_Sound"));
		int sounds = AudioSource.playLog.Count;
		BaseObjectScript.theMainScript.PlayThisSound(14, true);
		// With sound off, playing sound 14 adds nothing to the log.
		Assert.Equal(sounds, AudioSource.playLog.Count);

		bool scanLinesOn = GameObject.Find("SCAN_LINES") != null;
		Click("button_ScanLines");
		Assert.Equal(!scanLinesOn, GameObject.Find("SCAN_LINES") != null);
		// The saved flag follows the new state: it is 0 when the scan lines were on and are now
		// off.
		Assert.Equal(scanLinesOn ? 0 : 1, P31Prefs.getInt("scanlines"));

		Click("button_Back");
		driver.Wait(2);
		Assert.True(Driver.MenuOpen("MenuSet_MainMenu"));
	}

	[Fact]
	public void VolumeStopsAtItsBoundsAndStepDownWhileOffTurnsMusicBackOnOnlyWithVolumeLeft()
	{
		OpenOptions();
		Click("button_Music_Up");
		Assert.Equal("Music: 100%", Driver.ShownText("button_Music"));
		// Ten steps reach 0%; the two extra Downs check that the volume stops there.
		for (int i = 0; i < 12; i++)
		{
			Click("button_Music_Down");
		}
		Assert.Equal("Music: 0%", Driver.ShownText("button_Music"));
		Click("button_Music");
		Click("button_Music_Down");
		// Off at 0%, a Down leaves music Off. After two Ups and another toggle there is volume
		// left, and the same Down is expected to turn music on at 10%.
		Assert.Equal("Music: Off", Driver.ShownText("button_Music"));
		Click("button_Music_Up");
		Click("button_Music_Up");
		Click("button_Music");
		Click("button_Music_Down");
		Assert.Equal("Music: 10%", Driver.ShownText("button_Music"));
	}

	[Fact]
	public void ResetDeletesProgressButKeepsNukesTotalAndReturnsToIntro()
	{
		StartAtMainMenu(("level1", 6), ("level2", 3), ("ram", 500), ("modLevels3", 2), ("skillLevels1", 2),
			("activeSkills0", 1), ("totalNukesLaunched", 12));
		Click("button_Options");
		driver.Wait(2);
		Click("button_OpenResetConfirm");
		driver.Wait(2);
		// Back from the confirm screen returns to options without deleting anything.
		Click("button_Back");
		driver.Wait(2);
		Assert.True(Driver.MenuOpen("MenuSet_Options"));
		Click("button_OpenResetConfirm");
		driver.Wait(2);
		Click("button_DeletePrefs");
		Assert.Equal("Deleted ALL\nUser Data", Driver.ShownText("FloatingText"));
		driver.Wait(3);
		Assert.True(Driver.MenuOpen("MenuSet_Intro"));
		// After the reset, level 1 reads 2 and ram reads 100 rather than 0, the other keys read 0,
		// and totalNukesLaunched keeps 12.
		Assert.Equal(2, P31Prefs.getInt("level1"));
		Assert.Equal(0, P31Prefs.getInt("level2"));
		Assert.Equal(100, P31Prefs.getInt("ram"));
		Assert.Equal(0, P31Prefs.getInt("modLevels3"));
		Assert.Equal(0, P31Prefs.getInt("skillLevels1"));
		Assert.Equal(0, P31Prefs.getInt("activeSkills0"));
		Assert.Equal(12, P31Prefs.getInt("totalNukesLaunched"));
	}

	[Fact]
	public void AboutBeepsRunGlobeTrailsAndLinksOpenTheirAddresses()
	{
		StartAtMainMenu();
		Click("button_About");
		driver.Wait(2);
		NukeTrailScript trail = GameObject.Find("Globe").GetComponent<NukeTrailScript>();
		Click("button_Beep_Jordan");
		Assert.Contains("sfx_26", AudioSource.playLog);
		Assert.True(trail.isBusy);
		driver.Wait(1);
		Assert.False(trail.isBusy);
		Assert.True(trail.fx_explosion.isPlaying);
		Click("button_BuyMovie");
		Click("button_Back");
		driver.Wait(2);
		Click("button_MoreGames");
		Click("button_Facebook");
		Click("button_Twitter");
		// The buy button and the three link buttons each open one address, in click order, so the
		// last link is the fourth address opened.
		Assert.Equal(4, Application.openedURLs.Count);
		Assert.StartsWith("http://twitter.com/", Application.openedURLs[3]);
	}

	[Fact]
	public void SignInButtonsAreHiddenAndAClickGetsTheFailSoundAndQuitEndsTheGame()
	{
		StartAtMainMenu();
		Assert.Null(Driver.FindButton("button_Achievements"));
		GameObject achievements = GameObject.Find("button_Achievements");
		// The button exists but gets no click, and the last sound logged is expected to be sfx_13.
		Assert.False(BaseObjectScript.theHudScript.ComputeClickableActivation(achievements));
		Assert.Equal("sfx_13", AudioSource.playLog[AudioSource.playLog.Count - 1]);
		Click("button_Quit");
		Assert.True(driver.Quit);
	}
}
