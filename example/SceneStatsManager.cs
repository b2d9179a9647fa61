// The tactics and mods screen's prefab.
using UnityEngine;

public static partial class Scene
{
	static GameObject BuildStatsManagerMenu()
	{
		MenuSetScript_Stats_Manager_DR menu = SimpleMenu<MenuSetScript_Stats_Manager_DR>("MenuSet_Stats_Manager",
			"button_Prev", "Prev", "button_Next", "Next");
		return menu.gameObject;
	}
}
