// Starts the game: builds the scene, then reads one command a line and prints what the screen shows.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Driver driver = new Driver(Console.Out);
		driver.Start();
		Console.WriteLine("Commands: click NAME | drag R,C R,C ... | key Escape | focus false|true | wait SECONDS | quit");
		string line;
		while (!driver.Quit && (line = Console.ReadLine()) != null)
		{
			driver.Command(line);
		}
	}
}
