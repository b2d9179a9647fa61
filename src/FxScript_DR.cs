using UnityEngine;
using System.Collections;

/// <summary>
/// One pooled effect: after its delay it flies from a start point to a target while scaling, then
/// switches itself off. The giant skill effect stops in the middle of the screen on the way.
/// </summary>
public class FxScript_DR : MonoBehaviour
{
	/// <summary>
	/// Effect types; 1 to 4 match the player's tile types.
	/// </summary>
	public enum FxType
	{
		Redline = 1,
		Health = 2,
		RadarXp = 3,
		Money = 4
	}

	public tk2dSprite sprite;

	public void ActivateFx_Attack(Vector3 startPos, Vector3 targetPos, int type, Vector3 startScale, Vector3 endScale, float time, float delay)
	{
		Activate(type, startPos, startScale);
		StartCoroutine(Fly(startPos, targetPos, startScale, endScale, time, delay, true));
	}

	public void ActivateGiantSkillFx(Vector3 startPos, Vector3 centerPos, Vector3 targetPos, int type, float size, float inTime, float outTime, float centerScreenDelay)
	{
		Vector3 giantScale = new Vector3(size, size, 1);
		Activate(type, startPos, Vector3.one);
		StartCoroutine(FlyThroughCenter(startPos, centerPos, targetPos, giantScale, inTime, outTime, centerScreenDelay));
	}

	public void DeactivateFx()
	{
		StopAllCoroutines();
		gameObject.active = false;
	}

	void Activate(int type, Vector3 startPos, Vector3 startScale)
	{
		gameObject.active = true;
		transform.position = startPos;
		transform.localScale = startScale;
		if (sprite != null && BaseObjectScript.miscFuncs != null)
		{
			sprite.color = BaseObjectScript.miscFuncs.GetColorForTileType(Mathf.Clamp(type, TileType.MISSILE, TileType.MONEY));
		}
	}

	IEnumerator FlyThroughCenter(Vector3 startPos, Vector3 centerPos, Vector3 targetPos, Vector3 giantScale, float inTime, float outTime, float centerDelay)
	{
		yield return StartCoroutine(Fly(startPos, centerPos, Vector3.one, giantScale, inTime, 0, false));
		yield return new WaitForSeconds(centerDelay);
		yield return StartCoroutine(Fly(centerPos, targetPos, giantScale, Vector3.one, outTime, 0, true));
	}

	IEnumerator Fly(Vector3 startPos, Vector3 targetPos, Vector3 startScale, Vector3 endScale, float time, float delay, bool deactivateAtEnd)
	{
		yield return new WaitForSeconds(delay);
		float t = 0;
		while (t < time)
		{
			t += Time.deltaTime;
			float f = Mathf.Clamp01(t / time);
			transform.position = Vector3.Lerp(startPos, targetPos, f);
			transform.localScale = Vector3.Lerp(startScale, endScale, f);
			yield return null;
		}
		transform.position = targetPos;
		if (deactivateAtEnd)
		{
			gameObject.active = false;
		}
	}
}
