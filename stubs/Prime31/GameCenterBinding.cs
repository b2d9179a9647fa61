// Stand-in for Prime31's GameCenterBinding, the mobile sign-in service: never available or signed in; its calls do nothing.
public static class GameCenterBinding
{
	public static bool isGameCenterAvailable() { return false; }
	public static bool isPlayerAuthenticated() { return false; }

	public static void authenticateLocalPlayer()
	{
	}

	public static void showAchievements()
	{
	}

	public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope)
	{
	}
}
