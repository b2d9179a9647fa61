using UnityEngine;

/// <summary>
/// Base of every game script: the shared references to the scene's main scripts, filled when the
/// scene wakes (MainParentScript.Awake), and the start and reset hooks.
/// </summary>
public class BaseObjectScript : MonoBehaviour
{
	public static MainScript_DR theMainScript;
	public static HUDScript_DR theHudScript;
	public static BoardScript_DR theBoardScript;
	public static PlayerScript_DR thePlayerScript;
	public static OpponentScript_DR theOpponentScript;
	public static CameraScript_DR theCameraScript;
	public static ObjectsController_DR theObjectsControllerScript;
	public static MiscFunctionsScript_DR miscFuncs;
	// Achievements belong to the mobile sign-in service, so nothing fills this here.
	public static MonoBehaviour theAchievementScript;

	protected virtual void Start()
	{
	}

	public virtual void ResetObject()
	{
	}
}
