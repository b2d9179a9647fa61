/*
 * A selectable menu entry with a type, slot and highlight flag. Highlighting fades the sprite's
 * colour, and the entry can tween back to its starting local position or to a given highlight
 * position. The starting local position is captured in Start, so the home move needs Start to have
 * run first.
 */
using UnityEngine;
using System.Collections;



public class MenuOptionScript_DR : Clickable 
{

	private Vector3 originalLocalPos;

	private bool _isHighlighted = false;
	private int _type = -1;
	private int _slot = -1;

	public tk2dTextMesh text_itemLevel = null;

	public int type
	{
		get
		{
			return _type;
		}
		set
		{
			_type = value;
		}
	}
	
	public int slot
	{
		get
		{
			return _slot;
		}
		set
		{
			_slot = value;
		}
	}

	public bool isHighlighted
	{
		get
		{
			return _isHighlighted;
		}
		set
		{
			_isHighlighted = value;
		}
	}


	// Use this for initialization
	protected override void  Start () 
	{
		base.Start();

		originalLocalPos = transform.localPosition;

		// The sprite starts in the hud's locked-item background colour until the first
		// SetHighlighted call tweens it away.
		sprite.color = theHudScript.color_itemLocked_bg;
	}


	public override void SetHighlighted(bool highlight)
	{
		// Unhighlighted options fade to 0.85 grey and highlighted ones to white.
		Color targetColor = new Color(.85f, .85f, .85f);

		// This cancels any running tween on this object, including a move, so a new fade never
		// fights an older one.
		iTween.Stop(gameObject);

		isHighlighted = highlight;
		if (isHighlighted)
		{
			targetColor = Color.white;
		}

		// The fade starts from the current sprite colour, so an interrupted fade carries on
		// smoothly. iTween reports each step by calling ColorUpdate by name, so renaming that
		// method stops the colour changing.
		Hashtable tParams = iTween.Hash("from", sprite.color, "to", targetColor, "time", 0.1f,
		                                "easeType", "linear", "onupdate", "ColorUpdate");

		iTween.ValueTo(gameObject, tParams);
	}

	public void MoveToHomePosition()
	{
		Vector3 targetPos = transform.position;
		// The saved local position is converted to world space through the parent. Without a
		// parent the target is the current position, so the object does not move.
		if(transform.parent != null)
		{
			targetPos = transform.parent.TransformPoint(originalLocalPos);
		}

		iTween.MoveTo(gameObject, iTween.Hash("x", targetPos.x, "y", targetPos.y, "z", targetPos.z, 
		                                      "time", .3f, "easeType", "easeInOutSine"));
	}

	public void MoveToHighlightedPosition(Vector3 pos)
	{
		if(isHighlighted)
		{
			iTween.MoveTo(gameObject, iTween.Hash("x", pos.x, "y", pos.y, "z", pos.z, 
			                                      "time", .3f, "easeType", "easeInOutSine"));
		}
	}

	public void MoveSpriteFromSuppliedPositionToHome(Vector3 startPos)
	{
		Vector3 targetPos = transform.position;
		// The sprite is snapped to startPos and then tweened to this object's current world
		// position, so it appears to slide in from startPos.
		sprite.transform.position = startPos;

		iTween.MoveTo(sprite.gameObject, iTween.Hash("x", targetPos.x, "y", targetPos.y, "z", targetPos.z, 
		                                             "time", .3f, "easeType", "easeInOutSine"));
	}


	private void ScaleUpdate(Vector3 newValue)
	{
		sprite.scale = newValue;
	}

	private void ColorUpdate(Color newValue)
	{
		sprite.color = newValue;
	}
}
