using UnityEngine;

/// <summary>
/// Tactics and mods screen (menu 10). Placeholder signatures; the body is being written.
/// </summary>
public class MenuSetScript_Stats_Manager_DR : MenuSetScript_DR
{
	public void ComputeEquipItem()
	{
	}

	public void UpgradeButtonPressed()
	{
	}

	public void PurchaseConfirmed()
	{
	}

	public void PurchaseCancelled()
	{
	}
}
