/*
 * Subclass that leaves startup and new-game setup to MainParentScript.
 */
using UnityEngine;

public class MainScript_DR : MainParentScript {

	// Use this for initialization
	protected override void Start () {
		base.Start();
		
	}

	protected override void StartNewGame()
	{
		base.StartNewGame();
	}

}
