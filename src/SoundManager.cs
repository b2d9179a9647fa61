/// <summary>
/// Sound ids, the first argument of MainParentScript.PlayThisSound.
/// </summary>
public class SoundManager
{
	public class SoundTypes
	{
		public const int SFX_ROBOT_FAIL = 6;
		public const int SFX_ROBOT_HEAL_ATTACK = 7;
		public const int SFX_RADAR_ADVANCE = 8;
		public const int SFX_MONEY_ADVANCE = 9;
		public const int ERROR = 13;
	}
}
