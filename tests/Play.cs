// Drives the game as the host does: keys and frames in, the shown screen and the save files out.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
	/// <summary>
	/// Each Play gets its own save folder under the temp path, so tests never share save files;
	/// Dispose deletes it with everything in it.
	/// </summary>
	public readonly string saveDir = Path.Combine(Path.GetTempPath(), "stackboxes-" + Guid.NewGuid().ToString("N"));
	public Game game;

	public Play(int seed = 7) { Launch(seed); }

	// A new launch on the same save folder.
	public void Launch(int seed = 7) { game = new Game(saveDir, seed); }

	public void Dispose() => Directory.Delete(saveDir, true);

	public void Do(params string[] commands)
	{
		// Every command must answer with an empty string; any other answer fails the test at that
		// command.
		foreach (string command in commands) Assert.Equal("", game.Command(command));
	}

	public string Show() => game.Show();

	// What show prints for the object whose path ends so: a label's text, a sprite's [name],
	// null when it is not seen.
	public string Seen(string path)
	{
		// The path must match whole trailing parts of the printed path, followed by ": " for a
		// label or " [" for a sprite. The first matching line wins.
		string line = Show().Split('\n').FirstOrDefault(l => l.StartsWith(path + ": ") || l.StartsWith(path + " [") || l.Contains("/" + path + ": ") || l.Contains("/" + path + " ["));
		// Cuts everything up to the end of the path and the colon and spaces after it, so a label
		// gives its text and a sprite gives "[name]".
		return line?.Substring(line.IndexOf(path) + path.Length).TrimStart(':', ' ');
	}

	/// <summary>
	/// The third word is the clip name: "audio Camera#2: UIMusic playing loop volume 0" gives
	/// "UIMusic".
	/// </summary>
	public string Sound(int source) =>
		Show().Split('\n').Where(l => l.StartsWith("audio Camera#" + source + ": ")).Select(l => l.Split(' ')[2]).FirstOrDefault();

	public string[] Calls => Show().Split('\n').Where(l => l.StartsWith("activity ")).ToArray();

	/// <summary>
	/// Save files are encoded with four characters of the device id, starting at index 3, so the
	/// test can read and write them like the game does.
	/// </summary>
	public string Saved(string file) => Common.Decode(File.ReadAllText(Path.Combine(saveDir, file)).Trim(), SystemInfo.deviceUniqueIdentifier.Substring(3, 4));

	public void Save(string file, string value) =>
		File.WriteAllText(Path.Combine(saveDir, file), Common.Encode(value, SystemInfo.deviceUniqueIdentifier.Substring(3, 4)));

	/// <summary>
	/// A box line gives the name as word 1, x as word 3, y as word 5 and the colour as word 6.
	/// </summary>
	public (string name, float x, float y, string colour)[] Boxes => Show().Split('\n').Where(l => l.StartsWith("box ")).Select(l => l.Split(' '))
		.Select(w => (w[1], float.Parse(w[3]), float.Parse(w[5]), w[6])).ToArray();

	// Past the launch and the help screens, on the start screen.
	public void ToStartScreen() => Do("wait 6", "Space", "wait 1", "Space", "wait 1");

	public void StartRound()
	{
		ToStartScreen();
		Do("Space", "wait 1.5");
	}

	// Waits for the newest box to swing, drops it where it will be over x, and lets it land.
	public void DropAt(float x, string key = "DownArrow")
	{
		float previous = float.NaN;
		for (int frame = 0; frame < 1200; frame++)
		{
			float now = Boxes.Last().x;
			// 2 * now - previous is where the box will be one frame on if it keeps its speed:
			// previous 37 and now 38.5 give 40. A box that has not moved since the last frame is
			// never dropped.
			if (now != previous && !float.IsNaN(previous) && Math.Abs(2 * now - previous - x) <= 1.2f)
			{
				Do(key, "wait 1.5");
				return;
			}
			previous = now;
			// About one frame at 60 frames a second, so the 1200 tries cover about 20 seconds.
			Do("wait 0.0167");
		}
		throw new Exception("the box never swung over " + x);
	}
}
