using UnityEngine;
using System.Collections;

/// <summary>
/// The battle globe between the player and the opponent: tints red or white when a side is hit,
/// punches its scale, and draws the missile trail segment by segment to the explosion.
/// </summary>
public class GlobeScript_DR : MonoBehaviour
{
	public tk2dSprite globeSprite;
	public NukeTrailScript trail;
	public Color color_normal = Color.white;

	const int NUM_TRAIL_SEGMENTS = 12;
	Color fxColor;
	float fxTimer = 0;
	float fxTime = 1;

	public void RevealGlobe()
	{
		if (globeSprite != null) globeSprite.renderer.enabled = true;
	}

	public void HideGlobe()
	{
		if (globeSprite != null) globeSprite.renderer.enabled = false;
		if (trail != null) trail.HideTrail();
	}

	public void ResetGlobeColor()
	{
		fxTimer = 0;
		if (globeSprite != null) globeSprite.color = color_normal;
	}

	/// <summary>
	/// The player was hit: a red tint that is stronger and longer for more damage.
	/// </summary>
	public void ActivateRedFx(int damage)
	{
		StartTint(new Color(1.0f, 0.2f, 0.1f), damage);
	}

	/// <summary>
	/// The opponent was hit: a white flash.
	/// </summary>
	public void ActivateWhiteFx(int damage)
	{
		StartTint(Color.white, damage);
	}

	void StartTint(Color color, int damage)
	{
		fxColor = color;
		fxTime = Mathf.Clamp(0.25f + damage * 0.02f, 0.25f, 1.5f);
		fxTimer = fxTime;
	}

	public void PunchScale(int damage)
	{
		float amount = Mathf.Clamp(damage * 0.01f, 0.05f, 0.5f);
		iTween.PunchScale(gameObject, new Vector3(amount, amount, 0), 0.5f);
	}

	public void MyUpdate()
	{
		if (fxTimer > 0 && globeSprite != null)
		{
			fxTimer -= Time.deltaTime;
			globeSprite.color = Color.Lerp(color_normal, fxColor, Mathf.Clamp01(fxTimer / fxTime));
		}
	}

	/// <summary>
	/// Lights the trail's segments one by one over the time (from the player's side toward the
	/// opponent, or back), then sets off the explosion and clears the trail.
	/// </summary>
	public IEnumerator ShowTrail(bool toOpponent, float time, bool largeExplosion)
	{
		if (trail == null)
		{
			yield break;
		}
		trail.isBusy = true;
		trail.HideTrail();
		for (int i = 1; i <= NUM_TRAIL_SEGMENTS; i++)
		{
			trail.SetTrailNumEnabled(toOpponent ? i : NUM_TRAIL_SEGMENTS + 1 - i, true);
			yield return new WaitForSeconds(time / NUM_TRAIL_SEGMENTS);
		}
		trail.TriggerExplosionFX(largeExplosion);
		trail.HideTrail();
		trail.isBusy = false;
	}
}
