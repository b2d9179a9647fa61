// Stand-in for 2D Toolkit's sprite base: colour, scale and a sprite id; art is blank, a name is what an id stands for.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All sprites share one name table: GetSpriteIdByName gives a new name the next id (from 0), so
/// an id always reads back as its name through GetSpriteName.
/// </summary>
[RequireComponent(typeof(Renderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	static readonly List<string> spriteNames = new List<string>();
	static readonly Dictionary<string, int> spriteIds = new Dictionary<string, int>();

	public Color color { get; set; } = Color.white;

	public Vector3 scale { get; set; } = Vector3.one;

	public int spriteId { get; set; }

	public int GetSpriteIdByName(string name)
	{
		name = name ?? "";
		if (!spriteIds.TryGetValue(name, out int id))
		{
			id = spriteNames.Count;
			spriteNames.Add(name);
			spriteIds[name] = id;
		}
		return id;
	}

	/// <summary>The name an id was given, or null.</summary>
	public static string GetSpriteName(int id)
	{
		return id >= 0 && id < spriteNames.Count ? spriteNames[id] : null;
	}
}
