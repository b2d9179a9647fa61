/// <summary>
/// Item numbers: the instant-use items, the tactics (SKILL_) and the mods (MOD_). Skill and mod
/// numbers index the player's level and slot arrays.
/// </summary>
public class ItemType
{
	/// <summary>
	/// The instant-use numbers 1 to 5 share values with SKILL_BOMBER to SKILL_GRENADE, so a
	/// number's meaning depends on which list the caller reads it from.
	/// </summary>
	public const int ATTACK_POTION = 1;
	public const int HEALTH_POTION = 2;
	public const int MONEY_POTION = 3;
	public const int HAND_BOMBER = 4;
	public const int HAND_GRENADE = 5;

	public const int SKILL_BOMBER = 1;
	public const int SKILL_HEALTH_EXTRACT = 2;
	public const int SKILL_MISSILE_EXTRACT = 3;
	public const int SKILL_RADAR_EXTRACT = 4;
	public const int SKILL_MONEY_EXTRACT = 5;
	public const int SKILL_PEACE = 6;
	public const int SKILL_GRENADE = 7;
	public const int SKILL_TANK = 8;
	public const int SKILL_RADAR_TO_HEALTH = 9;
	public const int SKILL_MONEY_TO_MISSILES = 10;
	public const int SKILL_BIO_WARFARE = 11;
	public const int SKILL_NUKE = 12;
	public const int SKILL_RANDOM_MISSILES = 13;
	/// <summary>
	/// One past the last tactic, used as the bound of loops that start at 1.
	/// </summary>
	public const int SKILL_MAXOPTIONS = 14;

	/// <summary>
	/// Zero, so loops over mods that start at 1 never reach it.
	/// </summary>
	public const int MOD_DEFAULT = 0;
	public const int MOD_BONUS = 1;
	public const int MOD_CHAIN_BASE = 2;
	public const int MOD_MONEY = 3;
	public const int MOD_SUBSIDY = 4;
	public const int MOD_MAX_HEALTH = 5;
	public const int MOD_ARMOR = 6;
	public const int MOD_RADAR = 7;
	public const int MOD_DAMAGE_BONUS = 8;
	public const int MOD_HEALTH_BONUS = 9;
	public const int MOD_RANDOM_POWERUP = 10;
	public const int MOD_CREDIT_BONUS = 11;
	public const int MOD_ENDGAME_MONEY = 12;
	/// <summary>
	/// One past the last mod, used as the bound of loops that start at 1.
	/// </summary>
	public const int MOD_MAXOPTIONS = 13;
}
