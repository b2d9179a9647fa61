// Stand-in for Prime31's leaderboard time range.
public enum GameCenterLeaderboardTimeScope
{
	Today,
	Week,
	AllTime
}
