using System;
using System.IO;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game is started once per test process, through the host's own start, with its saved data
/// in a temporary folder; every test class joins the "Game" collection.
/// </summary>
public class GameFixture
{
	public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "arena-tests-" + Guid.NewGuid().ToString("N"));

	public GameFixture()
	{
		if (!GameHost.Started)
		{
			// A fixed seed makes every run of the tests play the same matches.
			UnityEngine.Random.InitState(7);
			GameHost.Start(DataPath);
		}
	}

	/// <summary>
	/// Runs the program itself in its own process on the given saved data, its stdin fed with the
	/// lines; returns all it printed.
	/// </summary>
	public static string RunProgram(string dataPath, params string[] lines)
	{
		System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo("dotnet", "\"" + typeof(GameHost).Assembly.Location + "\"");
		info.Environment["ARENA_DATA"] = dataPath;
		info.RedirectStandardInput = true;
		info.RedirectStandardOutput = true;
		using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(info))
		{
			process.StandardInput.Write(string.Join("\n", lines) + "\n");
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}
	}

	/// <summary>
	/// Runs typed events as the host reads them from stdin; returns what they printed.
	/// </summary>
	public static string Run(params string[] lines)
	{
		StringBuilder sb = new StringBuilder();
		foreach (string line in lines)
		{
			sb.Append(GameHost.Execute(line));
		}
		return sb.ToString();
	}
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
