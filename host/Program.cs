using System;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Starts the game and reads one event a line from stdin until quit or the end of input.
	/// </summary>
	public static int Main(string[] args)
	{
		string data = Environment.GetEnvironmentVariable("ARENA_DATA");
		if (string.IsNullOrEmpty(data))
		{
			data = Path.Combine(Path.GetTempPath(), "arena-data");
		}
		GameHost.Start(data);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			try
			{
				Console.Write(GameHost.Execute(line));
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
		Console.Out.Flush();
		Engine.Quit();
		return 0;
	}
}
