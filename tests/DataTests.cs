/*
 * Exercises the game's data loaders through their singletons: ConfigManager's XML config,
 * NameConfigMgr's per-language name pools, LanguageManager's labels and DataBonusManager's bonus
 * table. Every class in the "Game" collection reads these same singletons, and xUnit runs a
 * collection's tests one at a time. So each test that changes shared state restores it in a
 * finally block: the current culture, config values, the language or the name pool. The Logs
 * helper records the log lines written while an action runs, so tests can assert on the loaders'
 * error messages.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Client.Data;
using Client.GameMain;
using Config;
using Game;
using UnityEngine;
using Xunit;

/// <summary>
/// Config, names, labels and the bonus table, through the game's own loaders.
/// </summary>
[Collection("Game")]
public class DataTests
{
	/// <summary>
	/// Subscribes only for the duration of action and unsubscribes in finally, even if action
	/// throws (a failed Assert inside it, for example). That way the handler never collects lines
	/// from later tests. Only the message text is kept; the stack and log type are dropped.
	/// </summary>
	private static List<string> Logs(Action action)
	{
		List<string> logs = new List<string>();
		Application.LogCallback onLog = (text, stack, type) => logs.Add(text);
		Application.logMessageReceived += onLog;
		try
		{
			action();
		}
		finally
		{
			Application.logMessageReceived -= onLog;
		}
		return logs;
	}

	[Fact]
	public void ConfigValuesLoadFromConfigXml()
	{
		ConfigManager config = ConfigManager.singleton;
		Assert.Equal(120, config.GetGameTime());
		Assert.Equal(50, config.GetADCoin());
		// tags spelled otherwise than their properties
		Assert.Equal(30, config.GetCoinItemCount());
		Assert.Equal(100, config.GetControllerRange());
		Assert.Equal(4f, config.GetAttackTurnDuration());

		// Decimals read the same whatever the device's regional format.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so parsing through the current culture would misread
		// a point-separated value. The culture is put back in finally whether or not LoadXml
		// throws, before the assert runs.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			config.LoadXml("config/config.xml");
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
		Assert.Equal(0.5f, config.GetFlyDuration());
	}

	[Fact]
	public void LaterConfigOverridesAndAFileWithoutRootLoadsNothing()
	{
		// A fresh, uniquely named folder keeps leftovers of earlier runs out of the way; the whole
		// folder is deleted in finally.
		string dir = Path.Combine(Path.GetTempPath(), "arena-config-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		string twoConfigs = Path.Combine(dir, "two.xml"), noRoot = Path.Combine(dir, "noroot.xml");
		// The second Config element holds only GameTime. The expected result is GameTime 45 from
		// the later element and ADCoin 7 kept from the first, so a later element overrides only
		// the tags it contains.
		File.WriteAllText(twoConfigs, "<Root><Config><GameTime>30</GameTime><ADCoin>7</ADCoin></Config><Config><GameTime>45</GameTime></Config></Root>");
		// The outer element is Settings, not Root. The loader is expected to log a line ending in
		// "null == root" and load nothing, so GameTime stays at 45.
		File.WriteAllText(noRoot, "<Settings><Config><GameTime>1</GameTime></Config></Settings>");
		try
		{
			ConfigManager.singleton.LoadXml(twoConfigs);
			Assert.Equal(45, ConfigManager.singleton.GetGameTime());
			Assert.Equal(7, ConfigManager.singleton.GetADCoin());

			List<string> logs = Logs(() => ConfigManager.singleton.LoadXml(noRoot));
			Assert.Equal(45, ConfigManager.singleton.GetGameTime());
			Assert.Contains(logs, line => line.EndsWith("null == root"));
		}
		finally
		{
			// Reloading the shipped file puts 120 and 50 back for other tests; the asserts after
			// the finally check that the reload took effect.
			ConfigManager.singleton.LoadXml("config/config.xml");
			Directory.Delete(dir, true);
		}
		Assert.Equal(120, ConfigManager.singleton.GetGameTime());
		Assert.Equal(50, ConfigManager.singleton.GetADCoin());
	}

	[Fact]
	public void RandomNameComesFromTheListOfTheCurrentLanguage()
	{
		// The pool is copied because Init refills ListName and GetRandomName changes it; the copy
		// is put back in finally.
		List<string> pool = new List<string>(NameConfigMgr.singleton.ListName);
		SystemLanguage language = LanguageManager.singleton.configLanguage;
		try
		{
			foreach (KeyValuePair<SystemLanguage, string> pair in new Dictionary<SystemLanguage, string> {
				{ SystemLanguage.English, "names_en.txt" }, { SystemLanguage.ChineseSimplified, "names_cn.txt" } })
			{
				LanguageManager.singleton.configLanguage = pair.Key;
				// Clearing before Init leaves only the names of the language just set, so the
				// picked name must appear in that language's file.
				NameConfigMgr.singleton.ListName.Clear();
				Assert.True(NameConfigMgr.singleton.Init());
				string name = NameConfigMgr.singleton.GetRandomName();
				Assert.Contains(name, File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "config", pair.Value)));
				// GetRandomName is expected to take the name out of ListName, not just read it.
				Assert.DoesNotContain(name, NameConfigMgr.singleton.ListName);
			}
		}
		finally
		{
			LanguageManager.singleton.configLanguage = language;
			NameConfigMgr.singleton.ListName.Clear();
			NameConfigMgr.singleton.ListName.AddRange(pool);
		}
	}

	[Fact]
	public void LabelsFollowTheCurrentLanguage()
	{
		LanguageManager labels = LanguageManager.singleton;
		SystemLanguage language = labels.configLanguage;
		try
		{
			// Id 8 and description "GameOver" name the same label. Simplified and Traditional
			// Chinese each have their own text, while the generic Chinese value falls back to the
			// English one.
			labels.configLanguage = SystemLanguage.English;
			Assert.Equal("Game Over", labels.GetLabelById(8));
			Assert.Equal("Game Over", labels.GetLabelByDesc("GameOver"));
			labels.configLanguage = SystemLanguage.ChineseSimplified;
			Assert.Equal("游戏结束", labels.GetLabelById(8));
			labels.configLanguage = SystemLanguage.ChineseTraditional;
			Assert.Equal("遊戲結束", labels.GetLabelByDesc("GameOver"));
			labels.configLanguage = SystemLanguage.Chinese;
			Assert.Equal("Game Over", labels.GetLabelById(8));

			// An unknown id gives an empty string and logs a line containing the id. An unknown
			// description also gives an empty string; its log is not checked.
			List<string> logs = Logs(() => Assert.Equal(string.Empty, labels.GetLabelById(-1)));
			Assert.Contains(logs, line => line.Contains("-1"));
			Assert.Equal(string.Empty, labels.GetLabelByDesc("NoSuchLabel"));
		}
		finally
		{
			labels.configLanguage = language;
		}
	}

	[Fact]
	public void BonusRankAndMultiplierComeFromTheSameRow()
	{
		// Scores map to table rows: 0 gives base 10 in rank "c", and 7 gives 20 in rank "b".
		DataBonusManager bonus = DataBonusManager.Instance;
		int row;
		Assert.Equal(10u, bonus.GetBasicBonus(0, out row));
		Assert.Equal("c", bonus.GetRankName(row));
		// out gives the list index, not the row's Id (one more)
		Assert.Equal(20u, bonus.GetBasicBonus(7, out row));
		Assert.Equal("b", bonus.GetRankName(row));
		// The second argument selects among the row's multipliers: in the "b" row, 50 gives 1, 60
		// gives 2 and 100 gives 5.
		Assert.Equal(1, bonus.GetRandomMultiple(row, 50));
		Assert.Equal(2, bonus.GetRandomMultiple(row, 60));
		Assert.Equal(5, bonus.GetRandomMultiple(row, 100));
		// the best score a match gives, and beyond the last Max
		Assert.Equal(80u, bonus.GetBasicBonus(25, out row));
		Assert.Equal("ss", bonus.GetRankName(row));
		// A score of 30, past every Max, still resolves to the last row ("ss", 80) rather than
		// failing.
		Assert.Equal(80u, bonus.GetBasicBonus(30, out row));
		Assert.Equal("ss", bonus.GetRankName(row));
	}
}
