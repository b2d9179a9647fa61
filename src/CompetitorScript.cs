using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the player and the opponent: health, money, the radar meter (full at 100), biohazard
/// damage over turns, and the texts and meters that show them.
/// </summary>
public class CompetitorScript : BaseObjectScript
{
	public GameObject marker_health;
	public GameObject marker_mainTargetPos;

	public tk2dSprite borderSprite;
	public tk2dSprite defenseXpAnimSprite;
	public tk2dSprite healthMeterSprite;
	public tk2dSprite healthOutlineSprite;
	public tk2dSprite moneySprite;
	public tk2dSprite portraitSprite;
	public tk2dSprite radarMeterSprite;
	public tk2dTextMesh textMesh_money;
	public tk2dTextMesh textMesh_radar;
	public tk2dTextMesh text_health;

	[HideInInspector] public bool isDead = false;
	[HideInInspector] public int health = 50;
	[HideInInspector] public int healthMax = 50;
	[HideInInspector] public int money = 0;
	[HideInInspector] public int xp_radars = 0;
	[HideInInspector] public int meleePoints = 0;
	[HideInInspector] public int rangedPoints = 0;
	[HideInInspector] public int biohazardTurns = 0;
	[HideInInspector] public int biohazardDamage = 0;

	const int RADAR_XP_MAX = 100;
	// The meters' full width, read from their scale at start.
	float healthMeterWidth = 1.0f;
	float radarMeterWidth = 1.0f;

	protected override void Start()
	{
		base.Start();
		if (healthMeterSprite != null) healthMeterWidth = healthMeterSprite.scale.x;
		if (radarMeterSprite != null) radarMeterWidth = radarMeterSprite.scale.x;
	}

	public int GetHealth() { return health; }
	public int GetHealthMax() { return healthMax; }
	public int GetMoney() { return money; }

	public virtual void MyUpdate()
	{
	}

	/// <summary>
	/// Biohazard damage is taken at the start of each of this side's turns while turns are left.
	/// </summary>
	public virtual IEnumerator AdvanceTurn()
	{
		if (biohazardTurns > 0)
		{
			biohazardTurns--;
			Damage(biohazardDamage, 0);
		}
		yield return null;
	}

	/// <summary>
	/// Returns true when the hit was applied; the dead take no more hits.
	/// </summary>
	public virtual bool Damage(int damage, int damageType)
	{
		if (isDead || damage <= 0)
		{
			return false;
		}
		health -= damage;
		if (health <= 0)
		{
			health = 0;
			Kill(damageType);
		}
		ComputeHealthMeter();
		return true;
	}

	protected virtual void Kill(int damageType)
	{
		health = 0;
	}

	/// <summary>
	/// Heals up to the maximum and returns what was actually given.
	/// </summary>
	public virtual int GiveHealth(int amount)
	{
		int given = Mathf.Clamp(amount, 0, healthMax - health);
		health += given;
		ComputeHealthMeter();
		return given;
	}

	protected IEnumerator GiveHealth(int amount, float delay)
	{
		yield return new WaitForSeconds(delay);
		GiveHealth(amount);
	}

	public virtual void GiveMoney(int amount)
	{
		money += amount;
		UpdateMoneyText();
	}

	protected IEnumerator GiveMoney(int amount, float delay)
	{
		yield return new WaitForSeconds(delay);
		GiveMoney(amount);
	}

	public void GiveRadarXp(int amount)
	{
		xp_radars = Mathf.Clamp(xp_radars + amount, 0, RADAR_XP_MAX);
		UpdateRadarText();
	}

	public virtual void GiveModifiedRadarXp(int amount)
	{
		GiveRadarXp(amount);
	}

	public bool IsRadarXpFull()
	{
		return xp_radars >= RADAR_XP_MAX;
	}

	/// <summary>
	/// Using an instant item spends the full radar meter.
	/// </summary>
	public virtual void TriggerInstantUseItem(int theType, Vector3 startPos)
	{
		xp_radars = 0;
		UpdateRadarText();
	}

	public virtual void ActivateBiohazard(Vector3 startPos)
	{
		theObjectsControllerScript.SpawnFX(startPos, marker_mainTargetPos.transform.position, (int)FxScript_DR.FxType.Redline, 0.5f, 0.0f);
	}

	protected void UpdateMoneyText()
	{
		if (textMesh_money != null)
		{
			textMesh_money.text = "$" + money;
			textMesh_money.Commit();
		}
	}

	protected void UpdateRadarText()
	{
		if (textMesh_radar != null)
		{
			textMesh_radar.text = xp_radars + "%";
			textMesh_radar.Commit();
		}
		if (radarMeterSprite != null)
		{
			radarMeterSprite.scale = new Vector3(radarMeterWidth * xp_radars / RADAR_XP_MAX, radarMeterSprite.scale.y, 1);
		}
	}

	protected void ComputeHealthMeter()
	{
		if (text_health != null)
		{
			text_health.text = health + "/" + healthMax;
			text_health.Commit();
		}
		if (healthMeterSprite != null && healthMax > 0)
		{
			healthMeterSprite.scale = new Vector3(healthMeterWidth * health / healthMax, healthMeterSprite.scale.y, 1);
		}
	}

	public void Hide()
	{
		SetVisible(false);
	}

	public void Reveal()
	{
		SetVisible(true);
		// On card levels the opponent's card counter stands in for its health meter.
		if (this == theOpponentScript && theBoardScript.IsTileModeCard())
		{
			healthMeterSprite.renderer.enabled = false;
			healthOutlineSprite.renderer.enabled = false;
			text_health.renderer.enabled = false;
		}
		ComputeHealthMeter();
		UpdateMoneyText();
		UpdateRadarText();
	}

	void SetVisible(bool visible)
	{
		foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>())
		{
			r.enabled = visible;
		}
	}

	public override void ResetObject()
	{
		base.ResetObject();
		isDead = false;
		money = 0;
		xp_radars = 0;
		biohazardTurns = 0;
		biohazardDamage = 0;
		health = healthMax;
		ComputeHealthMeter();
		UpdateMoneyText();
		UpdateRadarText();
	}
}
