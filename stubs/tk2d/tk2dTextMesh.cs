// Stand-in for 2D Toolkit's text mesh: the text shows once committed (committedText is what the screen has).
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text { get; set; } = "";

	/// <summary>The top colour of the gradient; color2 is the bottom.</summary>
	public Color color { get; set; } = Color.white;

	public Color color2 { get; set; } = Color.white;

	public Vector3 scale { get; set; } = Vector3.one;

	/// <summary>The text as of the last Commit.</summary>
	public string committedText { get; private set; } = "";

	public void Commit()
	{
		committedText = text;
	}
}
