/*
 * Each LateUpdate first stores the frame's delta, then routes mouse input, then ages and moves
 * floating texts, so the later steps and GetTimeDelta all use the same time step. Mouse routing
 * scans every Clickable each frame, tests the pointer against collider bounds in the HUD camera's
 * world space, and keeps the hovered object and last button state so that press and release are
 * sent once, on the frame they change. AddFloatingText makes a new object under the HUD, and the
 * SetLastFloatingText methods change only the text added most recently, so they must be called
 * right after it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the HUD: routes the mouse to the Clickable under it, keeps the frame's time step, and
/// shows floating texts and system messages that rise and vanish after their lifetime.
/// </summary>
public class HUDParentScript_DR : BaseObjectScript
{
	/// <summary>
	/// The tip that each chained tooltip goes on to.
	/// </summary>
	public enum HudTooltipType
	{
		SoundsOption = 2,
		CountDownMeter = 5,
		AdvanceCountdown = 9
	}

	/// <summary>
	/// Without changes a text lives 1.5 seconds and drifts up 0.5 units per second, so it rises
	/// 0.75 units before it is destroyed.
	/// </summary>
	class FloatingText
	{
		public tk2dTextMesh textMesh;
		public float lifetime = 1.5f;
		public float age;
		public Vector2 speed = new Vector2(0, 0.5f);
	}

	protected float timeDelta = 0.0f;
	protected bool drawDebugWindow = false;

	List<FloatingText> floatingTexts = new List<FloatingText>();
	FloatingText lastFloatingText = null;
	Clickable hoveredClickable = null;
	bool wasMouseDown = false;

	public float GetTimeDelta()
	{
		return timeDelta;
	}

	protected virtual void LateUpdate()
	{
		// Set before routing and floating texts run, so both read this frame's value.
		timeDelta = Time.deltaTime;
		RouteMouseInput();
		UpdateFloatingTexts();
		if (drawDebugWindow)
		{
			DrawDebug();
		}
	}

	protected virtual void DrawDebug()
	{
		Debug.Log("gameState " + theMainScript.gameState + ", floating texts " + floatingTexts.Count);
	}

	/// <summary>
	/// The topmost active Clickable whose collider holds the pointer gets 2 (hover), 1 (down) and
	/// 3 (up); the one the pointer left gets 0.
	/// </summary>
	void RouteMouseInput()
	{
		// With no HUD camera, nothing gets events and the hovered object and button state stay as
		// they were.
		Camera hudCam = (theCameraScript != null && theCameraScript.cam_hudObj != null) ? theCameraScript.cam_hudObj.camera : null;
		if (hudCam == null)
		{
			return;
		}
		Vector3 point = hudCam.ScreenToWorldPoint(Input.mousePosition);
		Clickable top = null;
		foreach (Clickable c in (Clickable[])Object.FindObjectsOfType(typeof(Clickable)))
		{
			if (c.collider == null || !c.collider.enabled || !c.gameObject.active)
			{
				continue;
			}
			Bounds b = c.collider.bounds;
			// Only x and y are compared, so a collider's depth never excludes it.
			if (point.x < b.min.x || point.x > b.max.x || point.y < b.min.y || point.y > b.max.y)
			{
				continue;
			}
			// Nearest to the camera wins; later objects win ties.
			if (top == null || c.transform.position.z <= top.transform.position.z)
			{
				top = c;
			}
		}

		// The object the pointer left gets 0 once, before the new one replaces it.
		if (hoveredClickable != null && hoveredClickable != top)
		{
			hoveredClickable.ComputeInput(0);
		}
		hoveredClickable = top;

		bool mouseDown = Input.GetMouseButton(0);
		if (top != null)
		{
			// Hover is sent on every frame the pointer stays over the object, not only when it
			// enters.
			top.ComputeInput(2);
			if (mouseDown && !wasMouseDown) top.ComputeInput(1);
			if (!mouseDown && wasMouseDown) top.ComputeInput(3);
		}
		// Updated even when nothing is under the pointer, so a button let go outside any Clickable
		// sends no 3 to anyone.
		wasMouseDown = mouseDown;
	}

	public virtual bool ComputeClickableActivation(GameObject obj)
	{
		// The board's tactic buttons are the only ones the HUD leaves to its base.
		if (theBoardScript != null)
		{
			return theBoardScript.ComputeSkillButton(obj);
		}
		return false;
	}

	public virtual void ActivateHover(GameObject obj, bool enabled)
	{
		Clickable c = obj.GetComponent<Clickable>();
		if (c != null && c.textMesh != null)
		{
			c.textMesh.color = enabled ? Color.white : theHudScript.buttonTextColorTop;
			c.textMesh.Commit();
		}
	}

	#region Floating text
	public void AddFloatingText(string text, Vector3 pos, int angle, float scale)
	{
		GameObject obj = new GameObject("FloatingText");
		obj.transform.parent = transform;
		obj.transform.position = pos;
		obj.transform.localEulerAngles = new Vector3(0, 0, angle);
		tk2dTextMesh mesh = obj.AddComponent<tk2dTextMesh>();
		mesh.text = text;
		mesh.scale = new Vector3(scale, scale, 1);
		mesh.Commit();

		// Kept so the SetLastFloatingText calls that follow reach this text and no earlier one.
		lastFloatingText = new FloatingText();
		lastFloatingText.textMesh = mesh;
		floatingTexts.Add(lastFloatingText);
	}

	public void SetLastFloatingTextLifetime(float lifetime)
	{
		if (lastFloatingText != null) lastFloatingText.lifetime = lifetime;
	}

	public void SetLastFloatingTextSpeed(Vector2 speed)
	{
		if (lastFloatingText != null) lastFloatingText.speed = speed;
	}

	public void SetLastFloatingTextGradients(Color top, Color bottom)
	{
		if (lastFloatingText != null)
		{
			lastFloatingText.textMesh.color = top;
			lastFloatingText.textMesh.color2 = bottom;
			lastFloatingText.textMesh.Commit();
		}
	}

	public void AddSystemMessage(string message)
	{
		// For example, on a 1000-pixel-high screen the message sits 800 pixels up from the bottom
		// and lasts 4 seconds.
		AddSystemMessageWithOptions(message, (int)(Screen.height * 0.8f), 4.0f);
	}

	public void AddSystemMessageWithOptions(string message, int yPos, float lifetime)
	{
		Camera hudCam = theCameraScript.cam_hudObj.camera;
		Vector3 pos = hudCam.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, yPos, 0));
		AddFloatingText(message, new Vector3(pos.x, pos.y, 0), 0, 0.5f);
		SetLastFloatingTextLifetime(lifetime);
	}

	void UpdateFloatingTexts()
	{
		// Walks backwards so RemoveAt does not shift entries that are still to be visited.
		for (int i = floatingTexts.Count - 1; i >= 0; i--)
		{
			FloatingText ft = floatingTexts[i];
			ft.age += timeDelta;
			// Entries whose mesh was already destroyed elsewhere are dropped here too.
			if (ft.age >= ft.lifetime || ft.textMesh == null)
			{
				if (ft.textMesh != null) Object.Destroy(ft.textMesh.gameObject);
				floatingTexts.RemoveAt(i);
				continue;
			}
			Vector3 pos = ft.textMesh.transform.position;
			// Speed is in world units per second, scaled by the stored frame delta.
			pos.x += ft.speed.x * timeDelta;
			pos.y += ft.speed.y * timeDelta;
			ft.textMesh.transform.position = pos;
		}
	}
	#endregion
}
