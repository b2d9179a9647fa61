// Stand-in for 2D Toolkit's text mesh: the text, its colours and scale; art is blank, so Commit has nothing to draw.
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text { get; set; } = "";

	/// <summary>The top colour of the gradient; color2 is the bottom.</summary>
	public Color color { get; set; } = Color.white;

	public Color color2 { get; set; } = Color.white;

	public Vector3 scale { get; set; } = Vector3.one;

	public void Commit()
	{
	}
}
