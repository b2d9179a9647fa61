// The board, its tile and tactic button prefabs, markers and the pause button.
using UnityEngine;

public static partial class Scene
{
	static void BuildBoard()
	{
		GameObject go = new GameObject("Board");
		go.transform.position = new Vector3(0, -1.0f, 0);
		BoardScript_DR board = go.AddComponent<BoardScript_DR>();
		// The grid's top right corner: six tiles of 1.1 each way, centred, under the competitors.
		board.marker_boardCorner = Child(go, "marker_boardCorner", new Vector3(3.3f, 3.5f, 0));
		board.marker_startingSkill = Child(go, "marker_startingSkill", new Vector3(-2.6f, -3.65f, 0));
		board.pauseButton = Button(null, "button_Pause", "||", new Vector3(3.2f, 4.8f, 0));
		board.pauseButton.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 1);
		board.pauseButton.clickableOnStart = false;

		Engine.MakingPrefabs = true;
		// A tile: its sprite on the object itself, the enemy's potency and lifetime in "tiletext".
		GameObject tile = new GameObject("tile");
		tile.AddComponent<Renderer>();
		tile.AddComponent<tk2dSprite>();
		TextMesh(tile, "tiletext", string.Empty, new Vector3(0, -0.2f, -0.1f));
		board.prefab_tile = tile;

		// A tactic button: the tactic's icon over its name and cost.
		Clickable skill = Button<Clickable>(null, "button_Skill", string.Empty, Vector3.zero);
		skill.GetComponent<BoxCollider>().size = new Vector3(1.2f, 0.8f, 1);
		skill.clickableOnStart = false;
		Sprite(skill.gameObject, "hyphen", new Vector3(0, 0.2f, 0));
		board.prefab_skillButton = skill.gameObject;
		Engine.MakingPrefabs = false;
	}
}
