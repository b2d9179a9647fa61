using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The full radar meter's instant item window.</summary>
public class InstantItemTests : BoardTest
{
	[Fact]
	public void AFullRadarMeterOffersThreeDifferentItemsAndUsesTheChosenOne()
	{
		StartLevel(2);
		// The meter is filled up front; the end of the next turn opens the window.
		Player.GiveRadarXp(100);
		Play(FindChain("$HR", true));
		Assert.True(Driver.MenuOpen("MenuSet_Defense"));
		MenuOptionScript_DR[] options = GameObject.Find("MenuSet_Defense").GetComponentsInChildren<MenuOptionScript_DR>();
		Assert.Equal(3, options.Select(o => o.type).Distinct().Count());
		Assert.All(options, o => Assert.InRange(o.type, 1, 5));

		// Use with nothing chosen does nothing.
		Click("button_AcceptUpgrade");
		driver.Wait(1);
		Assert.True(Driver.MenuOpen("MenuSet_Defense"));
		Assert.True(Player.IsRadarXpFull());

		// The grenades item if offered, else the first: it is used, the meter empties and play goes on.
		MenuOptionScript_DR chosen = options.FirstOrDefault(o => o.type == ItemType.HAND_GRENADE) ?? options[0];
		int type = chosen.type;
		int money = Player.GetMoney();
		int opponentHealth = Opponent.health;
		Click(chosen.name);
		Assert.Equal(BaseObjectScript.miscFuncs.GetInstantUseItemText(type), Driver.ShownText("text_window"));
		Click("button_AcceptUpgrade");
		driver.Wait(2);
		Assert.False(Driver.MenuOpen("MenuSet_Defense"));
		Assert.Equal(0, Player.xp_radars);
		Assert.Equal(1, State);
		int power = BaseObjectScript.miscFuncs.GetInstantUseItemPower(type);
		switch (type)
		{
			case ItemType.HAND_GRENADE:
				Assert.All(Cells()[0], c => Assert.True(c == "G" || IsEnemy(c)));
				// Grenades chain as missiles.
				Play(Enumerable.Range(0, 3).Select(c => (0, c)).ToList());
				Assert.Equal(opponentHealth - 3, Opponent.health);
				break;
			case ItemType.MONEY_POTION:
				Assert.Equal(money + power, Player.GetMoney());
				break;
			case ItemType.ATTACK_POTION:
				Assert.Equal(opponentHealth - power, Opponent.health);
				break;
		}
		Assert.Equal(type == ItemType.HAND_GRENADE ? 2 : 1, Board.numTurnsTaken);

		// A pause closes the window and keeps the pause button hidden.
		Player.GiveRadarXp(100);
		Play(FindChain("$HR", true));
		Assert.True(Driver.MenuOpen("MenuSet_Defense"));
		driver.Key(KeyCode.Escape);
		driver.Wait(2);
		Assert.True(Driver.MenuOpen("MenuSet_Pause"));
		Assert.Null(Driver.FindButton("button_Pause"));
		Assert.Empty(Engine.Errors);
	}
}
