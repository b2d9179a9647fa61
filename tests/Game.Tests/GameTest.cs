// Shared start for the tests: a fresh save, a fixed random seed and the example's scene.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected readonly StringWriter output = new StringWriter();
	protected Driver driver;

	/// <summary>Builds the scene on a fresh save (plus the given prefs) and runs until the main menu shows.</summary>
	protected void StartAtMainMenu(params (string key, int value)[] prefs)
	{
		StartGame(prefs);
		driver.Wait(2);
		Assert.True(driver.Click("button_GoToMain"));
		driver.Wait(2);
		Assert.True(Driver.MenuOpen("MenuSet_MainMenu"));
	}

	protected void StartGame(params (string key, int value)[] prefs)
	{
		PlayerPrefs.DeleteAll();
		foreach ((string key, int value) in prefs)
		{
			PlayerPrefs.SetInt(key, value);
		}
		Random.seed = 7;
		driver = new Driver(output);
		driver.Start();
	}

	protected void Click(string name)
	{
		Assert.True(driver.Click(name), "no button " + name + "\n" + output);
	}
}
