// The tactics and mods screen's prefab: a pool of 13 item options (enough for every tactic id),
// the picked item's texts, the upgrade question and the screen's buttons.
using UnityEngine;

public static partial class Scene
{
	static GameObject BuildStatsManagerMenu()
	{
		MenuSetScript_Stats_Manager_DR menu = Menu<MenuSetScript_Stats_Manager_DR>("MenuSet_Stats_Manager");
		GameObject root = menu.gameObject;
		menu.textScript_title = StatsText(root, "text_title", new Vector3(0, 4.3f, 0));

		GameObject container = Child(root, "optionContainer", Vector3.zero);
		menu.menuOptionObjs = new MenuOptionScript_DR[13];
		for (int i = 0; i < menu.menuOptionObjs.Length; i++)
		{
			// Named as a slot and without hover sprites, so Clickable leaves the background's
			// colour, the equipped mark, alone.
			MenuOptionScript_DR option = Button<MenuOptionScript_DR>(container, "slot_" + i, string.Empty,
				new Vector3(-2.6f + (i % 5) * 1.3f, 3.2f - (i / 5) * 1.2f, 0));
			option.tag = "MenuOption";
			option.buttonSpriteName_normal = string.Empty;
			option.buttonSpriteName_hover = string.Empty;
			option.GetComponent<BoxCollider>().size = new Vector3(1.1f, 1.1f, 1);
			Sprite(option.gameObject, "item", Vector3.zero);
			option.text_itemLevel = TextMesh(option.gameObject, "text_itemLevel", string.Empty, new Vector3(0.35f, -0.35f, 0));
			menu.menuOptionObjs[i] = option;
		}
		menu.marker_highlight = Child(root, "marker_highlight", new Vector3(-3.0f, -0.6f, 0));

		menu.textScript_name = StatsText(root, "text_name", new Vector3(0.4f, -0.3f, 0));
		menu.textScript_level = StatsText(root, "text_level", new Vector3(0.4f, -0.8f, 0));
		menu.textScript_description = StatsText(root, "text_description", new Vector3(0.4f, -1.4f, 0));
		menu.textScript_modifier = StatsText(root, "text_modifier", new Vector3(0.4f, -2.0f, 0));
		menu.textScript_ram = StatsText(root, "text_ram", new Vector3(0.4f, -2.4f, 0));

		// The upgrade question covers the description while it is open.
		menu.confirmWindow = Child(root, "confirmWindow", new Vector3(0, -1.3f, 0));
		menu.textScript_cost = StatsText(menu.confirmWindow, "text_cost", Vector3.zero);
		Button(menu.confirmWindow, "button_ConfirmUpgrade", "Confirm", new Vector3(-1.35f, -0.7f, 0));
		Button(menu.confirmWindow, "button_Cancel", "Cancel", new Vector3(1.35f, -0.7f, 0));

		Button(root, "button_Equip", "Equip", new Vector3(-1.35f, -3.0f, 0));
		Button(root, "button_Upgrade", "Upgrade", new Vector3(1.35f, -3.0f, 0));
		Button(root, "button_ManageTactics", "Tactics", new Vector3(-1.35f, -3.7f, 0));
		Button(root, "button_ManageMods", "Mods", new Vector3(1.35f, -3.7f, 0));
		Button(root, "button_Prev", "Prev", new Vector3(-2.4f, -4.5f, 0));
		Button(root, "button_Next", "Next", new Vector3(2.4f, -4.5f, 0));
		return root;
	}

	/// <summary>A text the menu sets itself, not typed when the menu has shown.</summary>
	static TextScript_DR StatsText(GameObject parent, string name, Vector3 localPos)
	{
		TextScript_DR ts = Text(parent, name, string.Empty, localPos);
		ts.revealTextAtEndOfMenuShowAnim = false;
		return ts;
	}
}
