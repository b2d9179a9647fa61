// The board, its tile prefab, markers and the pause button.
using UnityEngine;

public static partial class Scene
{
	static void BuildBoard()
	{
		GameObject go = new GameObject("Board");
		go.transform.position = new Vector3(0, -1.0f, 0);
		BoardScript_DR board = go.AddComponent<BoardScript_DR>();
		board.marker_boardCorner = Child(go, "marker_boardCorner", new Vector3(3.4f, 3.4f, 0));
		board.marker_startingSkill = Child(go, "marker_startingSkill", new Vector3(-3.0f, -4.0f, 0));
		board.pauseButton = Button(null, "button_Pause", "||", new Vector3(3.2f, 4.8f, 0));
		board.pauseButton.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 1);
		board.pauseButton.clickableOnStart = false;
	}
}
