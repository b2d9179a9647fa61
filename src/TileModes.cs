/// <summary>
/// Board modes: normal battles and card levels.
/// </summary>
public class TileModes
{
	public const int Normal = 0;
	public const int Card = 1;
}
