/*
 * Checks the machinery under the game's screens with the running game. That covers the 30-line
 * on-screen log read through Engine.DrawGUI, PluginTool's event queue and its fallbacks when no
 * platform tool is set, a dialog's load, show and unload cycle, and how a state change closes
 * dialogs. GameFixture.Run takes commands such as "click Dlg.m_Button" that drive the game as
 * player input would. Private state swapped through reflection is restored in finally.
 */
using System.Collections.Generic;
using System.Reflection;
using Client.GameMain;
using Client.UI;
using Client.UI.UICommon;
using UnityEngine;
using UnityPlugin.Export;
using Xunit;

/// <summary>
/// What the game's jobs stand on: the on-screen log, the plugin event queue and the dialog
/// framework, each through the running game's own objects.
/// </summary>
[Collection("Game")]
public class FrameworkTests
{
	[Fact]
	public void ScreenLogKeepsTheLatestThirtyAndTracesOnlyErrors()
	{
		// 31 lines overflow the 30 kept. The newest, "probe 30", is first and the oldest kept is
		// "probe 1", so "probe 0" has been dropped.
		for (int i = 0; i < 31; i++)
		{
			Debug.Log("probe " + i);
		}
		List<string> gui = Engine.DrawGUI();
		Assert.Equal(30, gui.Count);
		Assert.EndsWith("[Log]probe 30", gui[0]);
		Assert.EndsWith("[Log]probe 1", gui[29]);

		// An error entry carries its stack trace after the dashes, which is why this test method's
		// name appears in it. The earlier newest line moves down to index 1.
		Debug.LogError("probe error");
		gui = Engine.DrawGUI();
		Assert.Contains("[Error]probe error------------------", gui[0]);
		Assert.Contains(nameof(ScreenLogKeepsTheLatestThirtyAndTracesOnlyErrors), gui[0]);
		Assert.EndsWith("[Log]probe 30", gui[1]);
	}

	[Fact]
	public void PluginToolQueuesEventsAndAnswersEmptyWithoutATool()
	{
		PluginTool plugin = PluginTool.Singleton;
		PluginEvent popped;
		// PushEvent returns the queued event, so Param can be set after pushing. Events pop in
		// push order, and popping an empty queue returns false with a null out value.
		plugin.PushEvent(EnumPluginEventType.ePluginEventType_Login_Success).Param = "first";
		plugin.PushEvent(EnumPluginEventType.ePluginEventType_Login_Fail);
		Assert.True(plugin.PopEvent(out popped));
		Assert.Equal("first", popped.Param);
		Assert.True(plugin.PopEvent(out popped));
		Assert.Equal(EnumPluginEventType.ePluginEventType_Login_Fail, popped.Type);
		Assert.False(plugin.PopEvent(out popped));
		Assert.Null(popped);

		// m_pluginToolImpl is private, so it is reached through reflection. Init(null) must fail
		// without replacing the current tool. The field is then nulled to check the fallbacks: an
		// empty bundle id, a null file, no ad ready, language type 3, and ToggleUMEvent not
		// throwing. The tool is put back in finally.
		FieldInfo field = typeof(PluginTool).GetField("m_pluginToolImpl", BindingFlags.NonPublic | BindingFlags.Instance);
		object tool = field.GetValue(plugin);
		Assert.False(plugin.Init(null));
		Assert.Same(tool, field.GetValue(plugin));
		field.SetValue(plugin, null);
		try
		{
			Assert.Equal("", plugin.GetBundleId());
			Assert.Null(plugin.OpenFile("config/config.xml"));
			Assert.False(plugin.HeyzapSDK_IsRewardVideoAdReady());
			Assert.Equal(3, plugin.IOSPhoneInfo_GetLanguageType());
			plugin.ToggleUMEvent("probe");
		}
		finally
		{
			field.SetValue(plugin, tool);
		}
	}

	[Fact]
	public void DialogInitsBeforeItsFirstShowAndAgainAfterUnLoad()
	{
		// After UnLoad the store is not loaded, so the shop button's first show must load and
		// initialise it. Its list must then hold one entry per item for commoditycounter.All.
		DlgStore.singleton.UnLoad();
		int skins = DlgStoreData.GetStoreUIItemList(commoditycounter.All).Count;
		// The menu's shop button shows the store without loading it first.
		GameFixture.Run("click DlgGameStart.m_Button_GoShop");
		DlgStoreBehaviour first = DlgStore.singleton.uiBehaviour;
		Assert.True(DlgStore.singleton.IsVisible());
		Assert.Equal(skins, first.m_List_Info.Count);

		// The label is blanked before showing again. The same behaviour and count prove a second
		// show does not rebuild the list, while the coin text refilled from PlayerPrefs "Coin"
		// shows the label is still refreshed.
		first.m_Label_TicketsCount.SetText("");
		DlgStore.singleton.SetVisible(true);
		Assert.Same(first, DlgStore.singleton.uiBehaviour);
		Assert.Equal(skins, first.m_List_Info.Count);
		Assert.Equal(PlayerPrefs.GetInt("Coin").ToString(), first.m_Label_TicketsCount.GetText());

		// The quit handler RegisterEvent set unloads the store; showing it again builds it anew.
		GameFixture.Run("click DlgStore.m_Button_Quit", "click DlgGameStart.m_Button_GoShop");
		// NotSame proves quitting dropped the behaviour and the next show built a new one.
		Assert.NotSame(first, DlgStore.singleton.uiBehaviour);
		Assert.Equal(skins, DlgStore.singleton.uiBehaviour.m_List_Info.Count);
		GameFixture.Run("click DlgStore.m_Button_Quit");
		Assert.True(DlgGameStart.singleton.IsVisible());
	}

	[Fact]
	public void StateChangesCloseTheMenuAndTheBattleScreens()
	{
		using (new GameFixture.Match(1))
		{
			Assert.False(DlgGameStart.singleton.IsVisible());
			Assert.True(DlgBattleInfo.singleton.IsVisible());
			// Straight to the menu's state, not through DlgQuit; the match then waits a second.
			GameStateMachine.GetInstance().ChangeState(EnumStateType.GameStateMain);
		}
		// Once the match's using block ends, every loaded dialog except DlgGameStart must be
		// hidden; fileName names the offending dialog in the failure message.
		foreach (IXUIDlg dlg in UIManager.singleton.LoadedDlgs)
		{
			Assert.True(dlg.IsVisible() == (dlg == DlgGameStart.singleton), dlg.fileName);
		}
	}
}
