using UnityEngine;

/// <summary>
/// The level select globe, turned to face the current opponent's country.
/// </summary>
public class GlobeLevelSelectScript_DR : MonoBehaviour
{
	public tk2dSprite globeSprite;

	// The globe's turn, in degrees, for each opponent 0 to 6.
	public float[] enemyCountryAngles = { 0, 50, 100, 150, 200, 250, 300 };

	public void RevealGlobe()
	{
		if (globeSprite != null) globeSprite.renderer.enabled = true;
		RotateToEnemyCountry();
	}

	public void RotateToEnemyCountry()
	{
		int enemyNum = Mathf.Clamp(BaseObjectScript.theHudScript.GetCurrentEnemyNum(), 0, enemyCountryAngles.Length - 1);
		transform.localEulerAngles = new Vector3(0, 0, enemyCountryAngles[enemyNum]);
	}
}
