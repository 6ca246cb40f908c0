using System;
using System.IO;
using System.Text;
using Client.GameMain;
using Client.Item;
using Client.Player;
using Client.Tutorial;
using Client.UI;
using UnityEngine;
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

	/// <summary>
	/// A match of a level, started from the main menu as a player whose tutorial is finished (with
	/// or without the AI fighters that join over time); made without a level, it only keeps the
	/// saved values, for a test that starts its match its own way. Dispose goes back to the main
	/// menu through the back key and DlgQuit's Yes, with level 1 chosen, and puts back the saved
	/// values a match changes.
	/// </summary>
	public sealed class Match : IDisposable
	{
		private readonly string m_tutorialFinish = PlayerPrefs.GetString("isTutorialFinish");
		private readonly string m_firstFight = PlayerPrefs.GetString("FirstFight");
		private readonly int m_killTotal = PlayerPrefs.GetInt("killtotal");
		private readonly int m_coin = PlayerPrefs.GetInt("Coin");

		/// <summary>
		/// The screen right after the start button, and once the level is loaded.
		/// </summary>
		public readonly string Pressed, Loaded;

		public Match()
		{
		}

		public Match(int level, bool ai = true)
		{
			// Every match plays the same way, whichever tests ran before it.
			UnityEngine.Random.InitState(7);
			PlayerPrefs.SetString("isTutorialFinish", "true");
			if (level > 1)
			{
				PlayerPrefs.SetInt("killtotal", 50);
			}
			PlayerManager.singleton.IsAllowUpdateAI = ai;
			while (DlgGameStart.singleton.CurrentLevelChoose < level)
			{
				Run("click DlgGameStart.m_Button_RightSwitch");
			}
			Pressed = Run("click DlgGameStart.m_Button_StartPlay", "screen");
			Loaded = Run("wait 3", "screen");
		}

		public int KillTotal
		{
			get { return m_killTotal; }
		}

		public int Coin
		{
			get { return m_coin; }
		}

		public void Dispose()
		{
			if (!GameStateMachine.GetInstance().IsCurrentStateEquals(EnumStateType.GameStateMain))
			{
				// The back key asks in battle only once the tutorial is finished.
				PlayerPrefs.SetString("isTutorialFinish", "true");
				Run("key Escape", "click DlgQuit.m_Button_Yes");
			}
			Run("wait 1");
			while (DlgGameStart.singleton.CurrentLevelChoose > 1)
			{
				Run("click DlgGameStart.m_Button_LeftSwitch");
			}
			TutorialManager.singleton.IsTutorialState = false;
			PlayerManager.singleton.IsAllowUpdateAI = true;
			PlayerManager.singleton.IsAllowAIProtect = true;
			ItemManager.singleton.IsAllowUpdateItem = true;
			PlayerPrefs.SetString("isTutorialFinish", m_tutorialFinish);
			PlayerPrefs.SetString("FirstFight", m_firstFight);
			PlayerPrefs.SetInt("killtotal", m_killTotal);
			PlayerPrefs.SetInt("Coin", m_coin);
			Assert.True(DlgGameStart.singleton.IsVisible());
		}
	}
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
