using UnityEngine;
using System.Collections;

/// <summary>
/// The tile board. Placeholder signatures; the body is being written.
/// </summary>
public class BoardScript_DR : BaseObjectScript
{
	public Clickable pauseButton;
	public GameObject marker_boardCorner;
	public GameObject marker_startingSkill;

	[HideInInspector] public bool newBoard = false;
	[HideInInspector] public bool needMissileForTutorial = false;
	[HideInInspector] public bool tutorialManagerActive = false;
	[HideInInspector] public int numEnemiesActive = 0;
	[HideInInspector] public int tilesSinceEnemySpawn = 0;
	[HideInInspector] public int turnsSinceEnemyMissileSpawn = 0;
	[HideInInspector] public int turnsSinceEnemyHealthSpawn = 0;
	[HideInInspector] public int turnsSinceEnemyMoneySpawn = 0;
	[HideInInspector] public int turnsSinceEnemyDefenseSpawn = 0;
	[HideInInspector] public int numMissilesOnBoardMax = 999;
	[HideInInspector] public int longestChainCompletedThisRound = 0;
	[HideInInspector] public int numMissilesLaunchedThisRound = 0;
	[HideInInspector] public int numTurnsTaken = 0;

	int tileMode = TileModes.Normal;

	public bool IsTileModeCard() { return tileMode == TileModes.Card; }
	public void SetTileMode(int mode) { tileMode = mode; }
	public bool GetTilesLocked() { return false; }
	public float GetTileWidth() { return 1.1f; }
	public int GetInstantUseItemType() { return Random.Range(1, 6); }

	public void FadeTilesOut(float delay, int unused, bool a, bool b) { }
	public void FadeTilesIn() { }
	public void HideBoard(bool a, bool b) { }
	public void RevealBoard(bool a) { }
	public void HideSkillContainer() { }
	public void RevealSkillContainer() { }
	public void IncrementCurrentPulsingSkill() { }
	public void CancelDestroyAction() { }
	public void LevelFinished() { }
	public void DoLevelEndTasks() { }
	public void BoardUpdate() { }
	public void AdvanceTurn_Board_PostPlayer() { }
	public void ScrubTileText() { }
	public void ScrubSkills() { }
	public bool ComputeSkillButton(GameObject obj) { return false; }

	public IEnumerator AdvanceTurn_Board() { yield return null; }
	public IEnumerator LaunchDirectDamageTactic(bool a, int power, Vector3 startPos) { yield return null; }
	public IEnumerator ChangeTopRowToGrenades(Vector3 startPos) { yield return null; }
	public IEnumerator DamageEnemyTiles(Vector3 startPos, int power) { yield return null; }
}
