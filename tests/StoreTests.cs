/*
 * Xunit tests that play the game through GameFixture command strings ("click", "press", "release",
 * "wait", "screen") and then check live singletons, the saved store.txt, PlayerPrefs counters and
 * the ReplayKit plugin. Tests in the "Game" collection share one running game, so each one returns
 * to DlgGameStart and restores any global values it changes. Coins and Skins read the same live
 * data the store dialogs use, so a list index from Skins() addresses the matching m_List_Info row.
 * BoughtSkinAndCoinsOutliveARestart instead runs the program twice over a fresh temporary data
 * directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Client.Data.User;
using Client.Game.LogicMoudle.ReplayKit;
using Client.Player;
using Client.UI;
using Client.UI.UICommon;
using Game;
using LitJson;
using norleTia.Platform;
using UnityEngine;
using Xunit;

/// <summary>
/// Coins, skins, rewarded videos and ReplayKit, driven from the main menu as a player would.
/// </summary>
[Collection("Game")]
public class StoreTests
{
	/// <summary>
	/// Reads and writes the live coin count directly, so a test can set an exact balance without
	/// earning it first.
	/// </summary>
	private static int Coins
	{
		get { return UserDataCenter.singleton.BaseData.coin; }
		set { UserDataCenter.singleton.BaseData.coin = value; }
	}

	private static bool Visible(string target)
	{
		return GameHost.Widget(target).IsVisible();
	}

	private static string Text(string target)
	{
		return GameHost.Widget(target).GetText();
	}

	/// <summary>
	/// The store's rows in grid order: the shown store rows, sorted as the store sorts them.
	/// </summary>
	private static List<DataStore> Skins()
	{
		return DataStoreManager.Instance.GetDataListByIsshow(true).OrderBy(s => s.Commoditysort).ToList();
	}

	private static List<DlgStoreItem> SavedSkins()
	{
		// Parses the persisted store file, so assertions check what was saved and not only what is
		// in memory.
		return JsonMapper.ToObject<List<DlgStoreItem>>(File.ReadAllText(Path.Combine(GameFixture.DataPath, "store.txt")));
	}

	/// <summary>
	/// ReplayKitManager.Init, which the start runs, only ever turns support on; the test puts the
	/// started platform's flag back itself.
	/// </summary>
	private static readonly FieldInfo s_replayKitSupport = typeof(ReplayKitManager).GetField("m_isSupportReplayKit", BindingFlags.NonPublic | BindingFlags.Instance);

	[Fact]
	public void StoreListsSkinsByTabAndTurnsThePreview()
	{
		GameFixture.Run("click DlgGameStart.m_Button_GoShop", "wait 0.5");
		Assert.False(DlgGameStart.singleton.IsVisible());
		IXUIList list = DlgStore.singleton.uiBehaviour.m_List_Info;
		List<DataStore> skins = Skins();
		Assert.Equal(skins.Count, list.Count);
		// Pins where the fifth row sits in the grid; the preview steps below also use row 4.
		Assert.Equal(new Vector3(-10, -170, 0), list.GetItemByIndex(4).CachedTransform.localPosition);
		foreach (commoditycounter tab in new[] { commoditycounter.Stone, commoditycounter.Clipper, commoditycounter.Cloth, commoditycounter.All })
		{
			GameFixture.Run("click DlgStore.m_Button_" + tab + "Skin");
			for (int i = 0; i < skins.Count; i++)
			{
				// A row shows only on the All tab or when its Commoditycounter equals the tab's
				// enum value; for example, the Stone tab hides Cloth rows.
				Assert.Equal(tab == commoditycounter.All || skins[i].Commoditycounter == (int)tab, list.GetItemByIndex(i).IsVisible());
			}
		}

		GameFixture.Run("click DlgStore.m_List_Info[4].Button_Deal", "wait 0.5");
		Assert.Equal(Text("DlgStore.m_List_Info[4].Label_Name"), Text("DlgStoreModel.m_Label_Name"));
		Transform slot = GameBehaviour.Instance.RenderStoreModel.GetChild(0);
		Assert.Equal(skins[4].Commoditymodel + "(Clone)", slot.GetChild(0).name);
		GameFixture.Run("press DlgStoreModel.m_Button_ArrowLeft", "wait 1", "release DlgStoreModel.m_Button_ArrowLeft");
		// Holding the left arrow for one second must turn the preview's yaw to between 80 and 100
		// degrees.
		Assert.InRange(slot.GetChild(0).localEulerAngles.y, 80f, 100f);

		GameFixture.Run("click DlgStoreModel.m_Button_Quit", "click DlgStore.m_Button_Quit", "wait 0.5");
		// Quitting the preview must destroy the cloned model under the render slot.
		Assert.Equal(0, slot.childCount);
		Assert.False(DlgStore.singleton.IsVisible());
		Assert.True(DlgGameStart.singleton.IsVisible());
	}

	[Fact]
	public void BuyingTakesThePriceOrOffersAVideo()
	{
		// Picks the first priced skin the player does not own yet, so the test needs at least one
		// such row.
		int row = Skins().FindIndex(s => s.Useamount > 0 && UserStoreData.singleton.GetItemById(s.Id) == null);
		DataStore skin = Skins()[row];
		string card = "click DlgStore.m_List_Info[" + row + "].Button_Deal";
		GameFixture.Run("click DlgGameStart.m_Button_GoShop");

		// One coin short: the model button must open the tips dialog and leave both the coins and
		// the owned list unchanged.
		Coins = skin.Useamount - 1;
		GameFixture.Run(card, "click DlgStoreModel.m_Button_Model");
		Assert.True(DlgTips.singleton.IsVisible());
		Assert.Equal(skin.Useamount - 1, Coins);
		Assert.Null(UserStoreData.singleton.GetItemById(skin.Id));
		GameFixture.Run("click DlgTips.m_Button_Gain");
		Assert.False(DlgTips.singleton.IsVisible());
		Assert.True(DlgADTips.singleton.IsVisible());

		// Price plus 7 leaves exactly 7 after buying; for example, a price of 50 gives 57, then 7.
		Coins = skin.Useamount + 7;
		GameFixture.Run("click DlgADTips.m_Button_Close", "click DlgStoreModel.m_Button_Model");
		Assert.Equal(7, Coins);
		Assert.Equal((int)ItemState.Purchased, UserStoreData.singleton.GetItemById(skin.Id).btnstate);
		Assert.Equal((int)ItemState.Purchased, SavedSkins().Single(s => s.id == skin.Id).btnstate);
		Assert.Equal("7", Text("DlgStore.m_Label_TicketsCount"));
		GameFixture.Run("click DlgStoreModel.m_Button_Quit", "click DlgStore.m_Button_Quit");
	}

	[Fact]
	public void BoughtSkinAndCoinsOutliveARestart()
	{
		// The later assertion expects 100 minus the price on a fresh data directory after two
		// videos, so the price must be at most 100.
		int row = Skins().FindIndex(s => s.Useamount > 0 && s.Useamount <= 100);
		string data = Path.Combine(Path.GetTempPath(), "arena-restart-" + Guid.NewGuid().ToString("N"));
		string card = "click DlgStore.m_List_Info[" + row + "].Button_Deal";
		// The first run earns coins from two videos and buys the skin. The six-second wait keeps
		// the second video from landing inside the five-second gap that pays nothing.
		GameFixture.RunProgram(data, "wait 1", "click DlgGameStart.m_Button_AddCoin", "click DlgADTips.m_Button_WatchAD", "wait 6",
			"click DlgGameStart.m_Button_AddCoin", "click DlgADTips.m_Button_WatchAD", "wait 1",
			"click DlgGameStart.m_Button_GoShop", card, "click DlgStoreModel.m_Button_Model", "wait 1");
		// The second run reuses the same data directory and dumps the screen before and after
		// opening the skin.
		string screen = GameFixture.RunProgram(data, "wait 1", "screen", "click DlgGameStart.m_Button_GoShop", card, "screen");
		Assert.Contains("m_Label_Coin: text=\"" + (100 - Skins()[row].Useamount) + "\"", screen);
		Assert.Contains("m_Label_ModelBtn: text=\"Equip\"", screen);
		Directory.Delete(data, true);
	}

	[Fact]
	public void EquippedSkinsDressTheNextRole()
	{
		GameFixture.Run("click DlgGameStart.m_Button_GoShop");
		List<DataStore> skins = Skins();
		for (int type = 1; type <= 3; type++)
		{
			// Takes the last store row whose goods type matches, and parses its string Id as the
			// goods id.
			int row = skins.FindLastIndex(s => DataGoodsManager.Instance.GetDataByGoodsId(int.Parse(s.Id)).GoodsType == type);
			DlgStoreItem owned = UserStoreData.singleton.GetItemById(skins[row].Id);
			// Adds the price so the purchase is always affordable.
			Coins += skins[row].Useamount;
			GameFixture.Run("click DlgStore.m_List_Info[" + row + "].Button_Deal", "click DlgStoreModel.m_Button_Model");
			// An unowned skin needs a second model click, because the first one buys it.
			if (owned == null)
			{
				GameFixture.Run("click DlgStoreModel.m_Button_Model");
			}
			GameFixture.Run("click DlgStoreModel.m_Button_Quit");
			Assert.Equal(int.Parse(skins[row].Id), UserStoreData.singleton.GetEquipedSkinId(type));
			// Exactly one purchased skin per type may be in the Used state.
			Assert.Single(UserStoreData.singleton.GetPurchasedList(), s => s.type == type && s.btnstate == (int)ItemState.Used);
			Assert.Equal((int)ItemState.Used, SavedSkins().Single(s => s.id == skins[row].Id).btnstate);
		}
		GameFixture.Run("click DlgStore.m_Button_Quit");

		using (new GameFixture.Match(1))
		{
			PlayerBase role = PlayerRole.singleton.PlayerBase;
			int skinId = UserStoreData.singleton.GetEquipedSkinId(role.TypeId);
			// The started role's body must be the model of the skin equipped for its type.
			Assert.Equal(DataPlayerManager.Instance.GetDataById(skinId).ModelFile + "(Clone)", role.Body.name);
		}
	}

	[Fact]
	public void EachVideoEntryPaysItsRewardAndCountsDown()
	{
		string[][] entries = new[]
		{
			new[] { "DlgGameStart.m_Button_AddCoin", "AddCoin" },
			new[] { "DlgGameStart.m_Button_FreeCoin", "GetFreeCoin" },
			new[] { "DlgStore.m_Button_Gain", "storeForFree" },
		};
		foreach (string[] entry in entries)
		{
			if (entry[0].StartsWith("DlgStore."))
			{
				GameFixture.Run("click DlgGameStart.m_Button_GoShop");
			}
			GameFixture.Run("click " + entry[0]);
			int remain = PlayerPrefs.GetInt(entry[1] + "RemainADTimes");
			Assert.Contains(remain.ToString(), Text("DlgADTips.m_Label_Remain"));
			// Drops the label's first two characters and parses the rest as the reward.
			int reward = int.Parse(Text("DlgADTips.m_Label_GainValue").Substring(2));
			int coins = Coins;
			GameFixture.Run("click DlgADTips.m_Button_WatchAD", "wait 0.5");
			Assert.False(DlgADTips.singleton.IsVisible());
			Assert.Equal(coins + reward, Coins);
			Assert.Equal(remain - 1, PlayerPrefs.GetInt(entry[1] + "RemainADTimes"));
			// Waits past the five-second gap so the next entry's video pays.
			GameFixture.Run("wait 6");
		}
		// The last entry opened the store, so quitting it returns to the start dialog.
		GameFixture.Run("click DlgStore.m_Button_Quit");
		Assert.True(DlgGameStart.singleton.IsVisible());
	}

	[Fact]
	public void NoVideoPaysTwiceInFiveSecondsOrPastTheDailyCount()
	{
		string key = "AddCoinRemainADTimes";
		GameFixture.Run("click DlgGameStart.m_Button_AddCoin", "click DlgADTips.m_Button_WatchAD", "wait 0.5");
		int coins = Coins;
		int remain = PlayerPrefs.GetInt(key);
		// A second video within half a second must pay nothing and leave the daily counter as it
		// was.
		GameFixture.Run("click DlgGameStart.m_Button_AddCoin", "click DlgADTips.m_Button_WatchAD", "wait 0.5");
		Assert.Equal(coins, Coins);
		Assert.Equal(remain, PlayerPrefs.GetInt(key));

		// With one video left, the next paid video brings the counter to 0.
		PlayerPrefs.SetInt(key, 1);
		// The dialog is still open from the unpaid attempt, so WatchAD is clicked directly.
		GameFixture.Run("wait 6", "click DlgADTips.m_Button_WatchAD", "wait 0.5");
		Assert.Equal(0, PlayerPrefs.GetInt(key));
		coins = Coins;
		// At 0 remaining, a video pays nothing and the dialog stays open.
		GameFixture.Run("wait 6", "click DlgGameStart.m_Button_AddCoin", "click DlgADTips.m_Button_WatchAD", "wait 0.5");
		Assert.Equal(coins, Coins);
		Assert.True(DlgADTips.singleton.IsVisible());
		GameFixture.Run("click DlgADTips.m_Button_Close");
		// Puts back the count read earlier so later tests see the same daily budget.
		PlayerPrefs.SetInt(key, remain);
	}

	[Fact]
	public void ReplayKitRecordsOnIPhoneOnly()
	{
		// Saves the platform and the support flag so the finally block can restore both.
		RuntimePlatform platform = Engine.Platform;
		object support = s_replayKitSupport.GetValue(ReplayKitManager.singleton);
		List<string> logs = new List<string>();
		Application.LogCallback log = (condition, stackTrace, type) => logs.Add(condition);
		Application.logMessageReceived += log;
		try
		{
			using (new GameFixture.Match(1))
			{
				// On the fixture's own platform, a match shows no ReplayKit dialog.
				Assert.False(DlgReplayKit.singleton.IsVisible());
			}

			Engine.Platform = RuntimePlatform.IPhonePlayer;
			// Init runs again after the switch so that support turns on.
			ReplayKitManager.singleton.Init();
			using (new GameFixture.Match(1))
			{
				Assert.True(DlgReplayKit.singleton.IsVisible());
				GameFixture.Run("click DlgReplayKit.m_Button_Handler", "wait 1");
				Assert.True(PluginToolWrapper.singleton.ReplayKit_IsRecording());
				Assert.True(Visible("DlgReplayKit.m_Sprite_Stop"));
				GameFixture.Run("click DlgReplayKit.m_Button_Handler", "wait 1.5");
				Assert.False(PluginToolWrapper.singleton.ReplayKit_IsRecording());
				// The share call comes after a delay: it is absent 1.5 seconds after stop but
				// present one second later.
				Assert.DoesNotContain(logs, l => l.Contains("ReplayKit_ShowAndShareRecord"));
				GameFixture.Run("wait 1");
				Assert.Contains(logs, l => l.Contains("ReplayKit_ShowAndShareRecord"));
			}
			// Ending the match hides the dialog again.
			Assert.False(DlgReplayKit.singleton.IsVisible());
		}
		finally
		{
			Application.logMessageReceived -= log;
			Engine.Platform = platform;
			// Init only ever turns support on, so the saved flag is written back by reflection.
			s_replayKitSupport.SetValue(ReplayKitManager.singleton, support);
		}
	}
}
