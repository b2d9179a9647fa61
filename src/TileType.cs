/// <summary>
/// Tile type numbers. 1 to 4 are the player's tiles, 9 to 14 the enemy's.
/// </summary>
public class TileType
{
	/// <summary>
	/// Zero, so an int left at its default value reads as no tile.
	/// </summary>
	public const int NONE = 0;
	public const int MISSILE = 1;
	public const int HEALTH = 2;
	public const int RADAR = 3;
	public const int MONEY = 4;
	/// <summary>
	/// Substitutes skip radar, so they are not the player value plus four: MONEY plus four gives 8,
	/// which is LOCKED, not 7.
	/// </summary>
	public const int SUBSTITUTE_MISSILE = 5;
	public const int SUBSTITUTE_HEALTH = 6;
	public const int SUBSTITUTE_MONEY = 7;
	public const int LOCKED = 8;
	public const int VISIBLE_ENEMY_1 = 9;
	public const int VISIBLE_ENEMY_2 = 10;
	public const int VISIBLE_ENEMY_3 = 11;
	public const int VISIBLE_ENEMY_4 = 12;
	public const int INVISIBLE_ENEMY = 13;
	public const int HIDDEN_ENEMY = 14;
	public const int ARMOR = 15;
	public const int INSTANT_USE = 16;
}
