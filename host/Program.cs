// The start: reads one command a line from standard input (a key, wait S, show, pause, resume,
// quit) and prints what show sees. The save folder is GAME_SAVE_DIR, else the user's own.
using System;
using System.IO;

public static class Program
{
	public static void Main()
	{
		string saveDir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
		if (string.IsNullOrEmpty(saveDir))
			saveDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "StackBoxes");
		Game game = new Game(saveDir, Environment.TickCount);
		string line;
		while (!game.Quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string output = game.Command(line.Trim());
			if (output.Length > 0) Console.WriteLine(output);
		}
	}
}
