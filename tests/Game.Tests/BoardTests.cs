using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Reads the board as the example prints it and drags chains on it.</summary>
public abstract class BoardTest : BattleTest
{
	protected static PlayerScript_DR Player { get { return BaseObjectScript.thePlayerScript; } }
	protected static OpponentScript_DR Opponent { get { return BaseObjectScript.theOpponentScript; } }
	protected static BoardScript_DR Board { get { return BaseObjectScript.theBoardScript; } }

	/// <summary>The shown board, each cell as printed: "M", "$", "m12/3" (enemy potency/lifetime).</summary>
	protected static string[][] Cells()
	{
		string text = Driver.BoardText();
		Assert.NotEmpty(text);
		return text.Split('\n').Skip(1).Take(6).Select(l => l.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)).ToArray();
	}

	protected static bool IsEnemy(string cell) { return "mhdco".IndexOf(cell[0]) >= 0; }
	protected static char Kind(string cell) { return cell[0] == 'G' ? 'M' : cell[0]; }
	protected static int Potency(string cell) { return int.Parse(cell.Substring(1).Split('/')[0]); }
	protected static int Lifetime(string cell) { return int.Parse(cell.Split('/')[1]); }
	protected static bool Adjacent((int r, int c) a, (int r, int c) b) { return System.Math.Abs(a.r - b.r) <= 1 && System.Math.Abs(a.c - b.c) <= 1; }

	protected static IEnumerable<(int r, int c)> All()
	{
		for (int r = 0; r < 6; r++) for (int c = 0; c < 6; c++) yield return (r, c);
	}

	protected static bool NextToEnemy(string[][] b, (int r, int c) t)
	{
		return All().Any(n => Adjacent(n, t) && IsEnemy(b[n.r][n.c]));
	}

	/// <summary>The longest path (up to 6) of adjacent tiles of one of the kinds, tried in order; null if none has 3.</summary>
	protected static List<(int r, int c)> FindChain(string kinds, bool awayFromEnemies = false)
	{
		string[][] b = Cells();
		foreach (char kind in kinds)
		{
			List<(int r, int c)> best = null;
			foreach ((int r, int c) start in All().Where(t => Kind(b[t.r][t.c]) == kind && !(awayFromEnemies && NextToEnemy(b, t))))
			{
				Stack<List<(int r, int c)>> paths = new Stack<List<(int r, int c)>>();
				paths.Push(new List<(int r, int c)> { start });
				while (paths.Count > 0)
				{
					List<(int r, int c)> path = paths.Pop();
					if (path.Count >= 3 && (best == null || path.Count > best.Count)) best = path;
					if (path.Count == 6) continue;
					foreach ((int r, int c) n in All().Where(n => Adjacent(n, path.Last()) && !path.Contains(n) && Kind(b[n.r][n.c]) == kind && !(awayFromEnemies && NextToEnemy(b, n))))
					{
						paths.Push(new List<(int r, int c)>(path) { n });
					}
				}
			}
			if (best != null) return best;
		}
		return null;
	}

	protected void Drag(IEnumerable<(int r, int c)> cells)
	{
		driver.Command("drag " + string.Join(" ", cells.Select(t => t.r + "," + t.c)));
	}

	/// <summary>Drags the chain and lets the turn play out.</summary>
	protected void Play(List<(int r, int c)> chain)
	{
		Assert.NotNull(chain);
		Drag(chain);
		driver.Command("wait 2");
	}
}

/// <summary>The battle: chains, enemy tiles, turns, card levels, winning and losing.</summary>
public class BoardTests : BoardTest
{
	List<string> tipsSeen = new List<string>();

	void CloseTips()
	{
		while (Driver.MenuOpen("MenuSet_Tooltip"))
		{
			tipsSeen.Add(ShownTip());
			Click("button_Back");
			driver.Wait(2);
		}
	}

	[Fact]
	public void TheTutorialLevelIsPlayedWithChainsToAWin()
	{
		StartAtMainMenu();
		Click("button_Play");
		driver.Wait(3);
		Click("button_Skip");
		driver.Wait(3);
		CloseTips();
		Assert.Equal(new[] { "howToDrag", "missiles" }, tipsSeen);
		Assert.DoesNotContain(Cells().SelectMany(r => r), IsEnemy);

		while (!Opponent.isDead)
		{
			List<(int r, int c)> chain = FindChain("M") ?? FindChain("H$R");
			bool missiles = Kind(Cells()[chain[0].r][chain[0].c]) == 'M';
			int opponentHealth = Opponent.health;
			int numTurns = Board.numTurnsTaken;
			Play(chain);
			CloseTips();
			Assert.Equal(missiles ? System.Math.Max(0, opponentHealth - chain.Count) : opponentHealth, Opponent.health);
			Assert.Equal(numTurns + (Opponent.isDead ? 0 : 1), Board.numTurnsTaken);
			Assert.True(Board.numTurnsTaken < 40);
		}
		// The first chain brought the tutorial's enemy missile and its two tips.
		Assert.Equal(new[] { "howToDrag", "missiles", "enemyTilesA", "enemyTilesB" }, tipsSeen);
		Assert.Contains("floating: You Win!", output.ToString());
		driver.Wait(3);
		Click("button_Skip");
		driver.Wait(14);
		Assert.Equal("SIMULATION SUCCESSFUL", Driver.ShownText("text_complete"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EnemyTilesCountDownAndFireAtZeroUntilTheLevelIsLost()
	{
		StartLevel(8);
		int numFired = 0;
		for (int turn = 0; !Player.isDead; turn++)
		{
			Assert.True(turn < 20);
			string[][] before = Cells();
			List<(int r, int c)> enemies = All().Where(t => IsEnemy(before[t.r][t.c])).ToList();
			int health = Player.health;
			// Chains away from the enemy tiles, and no health chain, keep the sums plain.
			List<(int r, int c)> chain = FindChain("$MR", true);
			Play(chain ?? FindChain("H$MR"));
			if (chain == null || Player.isDead && numFired > 0)
			{
				continue;
			}
			// Only missiles on this level: those at 1 fire their potency at the player and become player tiles.
			string[][] after = Cells();
			int damage = 0;
			foreach ((int r, int c) t in enemies)
			{
				string cell = before[t.r][t.c];
				if (Lifetime(cell) == 1)
				{
					damage += Potency(cell);
					numFired++;
					Assert.False(IsEnemy(after[t.r][t.c]));
				}
				else
				{
					Assert.Equal("m" + Potency(cell) + "/" + (Lifetime(cell) - 1), after[t.r][t.c]);
				}
			}
			Assert.Equal(System.Math.Max(0, health - damage), Player.health);
		}
		Assert.True(numFired > 0);
		Assert.Contains("floating: You Failed!", output.ToString());
		driver.Wait(3);
		Assert.Equal("SIMULATION FAILED", Driver.ShownText("text_complete"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OnlyThreeOrMoreAdjacentTilesOfOneKindMakeAChain()
	{
		StartLevel(2);
		string[][] b = Cells();
		List<(int r, int c)> chain = FindChain("$HRM").Take(3).ToList();
		char kind = Kind(b[chain[0].r][chain[0].c]);
		(int r, int c) far = All().First(t => Kind(b[t.r][t.c]) == kind && !chain.Contains(t) && !Adjacent(t, chain[1]));
		(int r, int c) other = All().First(t => Adjacent(t, chain[1]) && !chain.Contains(t) && Kind(b[t.r][t.c]) != kind);
		string board = Driver.BoardText();

		// Two tiles, a jump to a tile of the kind that is not next to the last, or a tile of another kind: no chain.
		Play(chain.Take(2).ToList());
		Play(new List<(int r, int c)> { chain[0], chain[1], far });
		Play(new List<(int r, int c)> { chain[0], chain[1], other });
		Assert.Equal(board, Driver.BoardText());
		Assert.Equal(0, Board.numTurnsTaken);

		// Stepping back onto the tile before takes the last one off; three tiles then make the chain.
		Play(new List<(int r, int c)> { chain[0], chain[1], chain[0], chain[1], chain[2] });
		Assert.Equal(1, Board.numTurnsTaken);
		Assert.Equal(3, Board.longestChainCompletedThisRound);
		Assert.NotEqual(board, Driver.BoardText());
	}

	[Fact]
	public void ACardLevelIsWonOnceNoCardsAreLeftToComeOrOnTheBoard()
	{
		StartLevel(5, ("skillLevels" + ItemType.SKILL_PEACE, 7), ("activeSkills0", ItemType.SKILL_PEACE));
		Assert.True(Board.IsTileModeCard());
		// The deck is spent: the cards on the board are the last.
		Opponent.numEnemyCardTiles = 0;
		Play(FindChain("$HR", true));
		int numCards = Cells().SelectMany(r => r).Count(IsEnemy);
		Assert.True(numCards > 0);
		Assert.False(Player.levelEnded);

		// Peace clears every card; the cleared cards pay half their number in money.
		Player.GiveMoney(45 - Player.GetMoney());
		Click("button_Skill_slot0");
		Assert.DoesNotContain(Cells().SelectMany(r => r), IsEnemy);
		Assert.Equal(numCards / 2, Player.GetMoney());
		Play(FindChain("$HR"));
		Assert.True(Player.levelEnded);
		Assert.Contains("floating: You Win!", output.ToString());
	}

	[Fact]
	public void TheTurnThatBeatsTheOpponentFiresNoEnemyTileBack()
	{
		StartLevel(2);
		// Turns pass until an enemy missile is about to fire and a missile chain is on the board.
		while (!All().Any(t => IsEnemy(Cells()[t.r][t.c]) && Lifetime(Cells()[t.r][t.c]) == 1) || FindChain("M") == null)
		{
			Play(FindChain("H$R", true) ?? FindChain("H$R"));
			Assert.False(Player.isDead);
		}
		Opponent.health = 1;
		int health = Player.health;
		int numTurns = Board.numTurnsTaken;
		Play(FindChain("M"));
		driver.Wait(2);
		Assert.True(Player.levelEnded);
		Assert.Equal(health, Player.health);
		Assert.Equal(numTurns, Board.numTurnsTaken);
	}
}
