/*
 * Tests the main menu, mostly by driving DlgGameStart with GameFixture commands and reading its
 * behaviour's widgets. One test instead runs the whole program on a fresh data folder through
 * GameFixture.RunProgram and reads its output. PlayerPrefs keys that tests change (NickName,
 * killtotal, nation) are saved and restored. The menu is left on level 1 in English, as the
 * program starts it. Menu and Names are shortcuts: the live menu behaviour, and the English names
 * file that random names must come from.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Client.Data;
using Client.Data.GameConfig;
using Client.GameMain;
using Client.Player;
using Client.UI;
using Client.UI.UICommon;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu as the start command brings it up: launch, nickname, level choice, language,
/// the link buttons, the back key and the country flag.
/// </summary>
[Collection("Game")]
public class StartTests
{
	private static DlgGameStartBehaviour Menu
	{
		get { return DlgGameStart.singleton.uiBehaviour; }
	}

	private static string[] Names()
	{
		return File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "config", "names_en.txt"));
	}

	[Fact]
	public void LaunchInitialisesEveryManagerAndShowsTheMainMenu()
	{
		string data = Path.Combine(Path.GetTempPath(), "arena-launch-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		// playerprefs.txt holds one tab-separated entry per line: s marks a string and i an int,
		// then the key and value. The menu must show NickName Zed, MaxKill 7 as best kills,
		// TopScore 420 as best score and Coin 130.
		File.WriteAllText(Path.Combine(data, "playerprefs.txt"), "s\tNickName\tZed\ni\tMaxKill\t7\ni\tTopScore\t420\ni\tCoin\t130\n");
		string output = GameFixture.RunProgram(data, "wait 1", "screen");

		// No error or exception line may appear anywhere in the output, and each of the three init
		// banners must be printed.
		Assert.DoesNotContain("[Error]", output);
		Assert.DoesNotContain("[Exception]", output);
		Assert.Contains("=====BaseMoudule Init success=========", output);
		Assert.Contains("=====LogicMoudleInit Init success=========", output);
		Assert.Contains("=======GAMEMAIN init success==========", output);
		// The output is cut at the DlgGameStart header so the label matches come from that
		// screen's dump.
		string screen = output.Substring(output.IndexOf("== DlgGameStart"));
		Assert.Contains("m_Input_Name: text=\"Zed\"", screen);
		Assert.Contains("m_Label_BestKillValue: text=\"7\"", screen);
		Assert.Contains("m_Label_BestScoreValue: text=\"420\"", screen);
		Assert.Contains("m_Label_Coin: text=\"130\"", screen);
		Assert.Contains("m_List_Level: rows=3", screen);
		Assert.Contains("Label_EasyPlay: text=\"Easy\"", screen);
		Assert.Contains("Label_HighPlay: text=\"Battle Royale\"", screen);
		// The three default skins are seeded, each equipped for its type.
		string store = File.ReadAllText(Path.Combine(data, "store.txt"));
		// Splitting on "btnstate":3 gives one more piece than there are matches, so subtracting 1
		// counts them; three equipped skins are expected.
		Assert.Equal(3, store.Split("\"btnstate\":3").Length - 1);
		Directory.Delete(data, true);
	}

	[Fact]
	public void NicknameIsRandomMaskedAndSavedWhenPlayStarts()
	{
		bool had = PlayerPrefs.HasKey("NickName");
		string saved = PlayerPrefs.GetString("NickName");
		try
		{
			GameFixture.Run("click DlgGameStart.m_Button_RandomName");
			Assert.Contains(Menu.m_Input_Name.GetText(), Names());

			// A listed name is masked, and so is one that contains a listed name ("gm").
			GameFixture.Run("type DlgGameStart.m_Input_Name admin", "wait 0.5");
			Assert.Equal("***", Menu.m_Input_Name.GetText());
			GameFixture.Run("type DlgGameStart.m_Input_Name bigmac", "wait 1");
			Assert.Equal("***", Menu.m_Input_Name.GetText());
			// A blank line in the list bans no name.
			List<string> banned = new List<string>(SensitiveNameConfigMgr.singleton.ListName);
			string list = Path.GetTempFileName();
			File.WriteAllText(list, "gm\n\n");
			SensitiveNameConfigMgr.singleton.ReadFile(list);
			File.Delete(list);
			GameFixture.Run("type DlgGameStart.m_Input_Name Zed", "wait 0.5");
			SensitiveNameConfigMgr.singleton.ListName.Clear();
			SensitiveNameConfigMgr.singleton.ListName.AddRange(banned);
			Assert.Equal("Zed", Menu.m_Input_Name.GetText());

			// Playing a match with "Zed" typed sets the role's name and saves it as NickName.
			GameFixture.Run("type DlgGameStart.m_Input_Name Zed");
			using (new GameFixture.Match(1))
			{
				Assert.Equal("Zed", PlayerRole.singleton.Name);
			}
			Assert.Equal("Zed", PlayerPrefs.GetString("NickName"));
			// Showing the saved name takes nothing from the random names' pool.
			int pool = NameConfigMgr.singleton.ListName.Count;
			DlgGameStart.singleton.SetVisible(true);
			Assert.Equal(pool, NameConfigMgr.singleton.ListName.Count);

			// An empty name plays under a random one that is shown but not saved.
			GameFixture.Run("type DlgGameStart.m_Input_Name");
			using (new GameFixture.Match(1))
			{
				Assert.Contains(Menu.m_Input_Name.GetText(), Names());
			}
			Assert.Equal("Zed", PlayerPrefs.GetString("NickName"));
		}
		finally
		{
			if (had)
				PlayerPrefs.SetString("NickName", saved);
			else
				PlayerPrefs.DeleteKey("NickName");
		}
	}

	[Fact]
	public void LevelsTwoAndThreeOpenAtFiftyKills()
	{
		int kills = PlayerPrefs.GetInt("killtotal");
		// Levels open at 50 total kills. From 38 the tip reads "Defeat 12 more" (50 - 38), and
		// level 1 hides the left switch.
		PlayerPrefs.SetInt("killtotal", 38);
		try
		{
			DlgGameStart.singleton.SetVisible(true);
			Assert.False(Menu.m_Button_LeftSwitch.IsVisible());
			GameFixture.Run("click DlgGameStart.m_Button_RightSwitch");
			Assert.Equal(2u, DlgGameStart.singleton.CurrentLevelChoose);
			Assert.True(Menu.m_Sprite_Lock.IsVisible());
			Assert.Equal("Defeat 12 more to unlock", (Menu.m_List_Level.GetItemByIndex(1).GetUIObject("Label_KillTip") as IXUILabel).GetText());
			// Start on the locked level 2 must leave the game in the main state. Level 3 is also
			// locked, and being the last it hides the right switch.
			GameFixture.Run("click DlgGameStart.m_Button_StartPlay", "click DlgGameStart.m_Button_RightSwitch", "click DlgGameStart.m_Button_RightSwitch");
			Assert.True(GameStateMachine.GetInstance().IsCurrentStateEquals(EnumStateType.GameStateMain));
			Assert.Equal(3u, DlgGameStart.singleton.CurrentLevelChoose);
			Assert.True(Menu.m_Sprite_Lock.IsVisible());
			Assert.False(Menu.m_Button_RightSwitch.IsVisible());

			// At exactly 50 the lock is gone, the play sprite shows and level 3's kill tip is
			// hidden.
			PlayerPrefs.SetInt("killtotal", 50);
			DlgGameStart.singleton.SetVisible(true);
			Assert.False(Menu.m_Sprite_Lock.IsVisible());
			Assert.True(Menu.m_Sprite_Play.IsVisible());
			Assert.False(Menu.m_List_Level.GetItemByIndex(2).GetUIObject("Label_KillTip").IsVisible());
		}
		finally
		{
			// Two left clicks return to level 1 before kills are restored and the menu is shown
			// again; the assert after finally checks it.
			GameFixture.Run("click DlgGameStart.m_Button_LeftSwitch", "click DlgGameStart.m_Button_LeftSwitch");
			PlayerPrefs.SetInt("killtotal", kills);
			DlgGameStart.singleton.SetVisible(true);
		}
		Assert.Equal(1u, DlgGameStart.singleton.CurrentLevelChoose);
	}

	[Fact]
	public void ConfigPopupSwitchesTheMenuLanguage()
	{
		// Choosing Chinese from the config popup hides that button, shows the Chinese score label
		// and shows the Chinese logo. finally switches back to English, checked after it.
		GameFixture.Run("click DlgGameStart.m_Button_config", "click DlgGameStart.m_Button_ConfigChinese");
		try
		{
			Assert.False(Menu.m_Button_ConfigChinese.IsVisible());
			Assert.Equal("最高得分", Menu.m_Label_BestScore.GetText());
			Assert.True(Menu.m_Sprite_logoChinese.IsVisible());
		}
		finally
		{
			GameFixture.Run("click DlgGameStart.m_Button_config", "click DlgGameStart.m_Button_ConfigEnglish");
		}
		Assert.Equal("Best score", Menu.m_Label_BestScore.GetText());
		Assert.True(Menu.m_Sprite_logoEnglish.IsVisible());
	}

	[Fact]
	public void FeedbackAndFacebookOpenTheirPages()
	{
		// Only OpenURL lines are kept, in click order: the feedback page first, then the like
		// button's page.
		List<string> logs = new List<string>();
		Application.LogCallback onLog = (text, stack, type) => logs.Add(text);
		Application.logMessageReceived += onLog;
		GameFixture.Run("click DlgGameStart.m_Button_fankui", "click DlgGameStart.m_Button_fblike");
		Application.logMessageReceived -= onLog;
		Assert.Equal(new[] { "OpenURL: https://forms.example/feedback", "OpenURL: https://www.facebook.com/ExampleArenaGame" },
			logs.Where(line => line.StartsWith("OpenURL")));
	}

	[Fact]
	public void BackKeyClosesTheStoreOrAdElseAsksToQuit()
	{
		// With the store or the ad tips open, Escape closes that dialog only and does not ask to
		// quit. On the bare menu, Escape opens DlgQuit with its English prompt.
		GameFixture.Run("click DlgGameStart.m_Button_GoShop", "key Escape");
		Assert.False(DlgStore.singleton.IsVisible());
		Assert.True(DlgGameStart.singleton.IsVisible());
		GameFixture.Run("click DlgGameStart.m_Button_AddCoin", "key Escape");
		Assert.False(DlgADTips.singleton.IsVisible());
		Assert.False(DlgQuit.singleton.IsVisible());

		GameFixture.Run("key Escape");
		Assert.Equal("Are you sure to leave the game?", DlgQuit.singleton.uiBehaviour.m_Label_QuitTip.GetText());
		GameFixture.Run("click DlgQuit.m_Button_No", "key B");
		Assert.True(DlgQuit.singleton.IsVisible());
		try
		{
			// Yes must set Engine.QuitRequested and hide the prompt. The flag is reset in finally
			// because Engine is shared by every test.
			GameFixture.Run("click DlgQuit.m_Button_Yes");
			Assert.True(Engine.QuitRequested);
			Assert.False(DlgQuit.singleton.IsVisible());
		}
		finally
		{
			Engine.QuitRequested = false;
		}
	}

	[Fact]
	public void SavedNationGivesTheRoleItsBanner()
	{
		// Offline, the menu never stores a looked-up nation.
		Assert.False(PlayerPrefs.HasKey("nation"));
		// A saved "Japan" is expected to give the role banner "flag_jp". The key is deleted in
		// finally so the HasKey check holds on the next run.
		PlayerPrefs.SetString("nation", "Japan");
		try
		{
			using (new GameFixture.Match(1))
			{
				Assert.Equal("flag_jp", PlayerRole.singleton.PlayerBase.NationalName);
			}
		}
		finally
		{
			PlayerPrefs.DeleteKey("nation");
		}
	}
}
