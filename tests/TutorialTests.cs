using System.Linq;
using Client.Common;
using Client.Data.User;
using Client.GameMain;
using Client.Item;
using Client.Player;
using Client.Tutorial;
using Client.UI;
using UnityEngine;
using Xunit;
using static GameFixture;

/// <summary>
/// The first play: the tutorial dialog on the loaded level, its steps one after the other, the
/// match it turns into, and the next play that goes straight to battle.
/// </summary>
[Collection("Game")]
public class TutorialTests
{
	private static bool InBattle
	{
		get { return GameStateMachine.GetInstance().IsCurrentStateEquals(EnumStateType.GameStateBattle); }
	}

	private static void Step(EnumTutorialState state)
	{
		Assert.True(TutorialManager.singleton.IsCurrentTutorialState(state), state.ToString());
	}

	[Fact]
	public void FirstPlayRunsTheTutorialIntoAMatchAndTheNextPlaySkipsIt()
	{
		using (new Match())
		{
			PlayerPrefs.SetString("isTutorialFinish", "");
			PlayerPrefs.SetString("FirstFight", "");
			// The level loads under the loading bar, then the tutorial dialog stands in for the HUD.
			string screen = Run("click DlgGameStart.m_Button_StartPlay", "wait 3", "screen");
			Assert.Contains("m_Label_continue: text=\"Tap to continue\"", screen);
			Assert.DoesNotContain("== DlgBattleInfo", screen);
			Assert.False(InBattle);

			// Its tap enters the battle state, which hands over to the mode card; items and AI wait.
			Run("click DlgTutorial.m_Button_StartTutorial");
			Assert.True(InBattle);
			Step(EnumTutorialState.eState_ModeBasis);
			Assert.False(ItemManager.singleton.IsAllowUpdateItem || PlayerManager.singleton.IsAllowUpdateAI);
			Assert.False(DlgBattleInfo.singleton.IsVisible());

			// A tap: idle, then the coins: the role, the HUD, the rule wheel and the level's coins.
			screen = Run("tap", "wait 0.5", "screen");
			Step(EnumTutorialState.EnumTutoralWithCoins);
			Assert.Contains("m_Label_GuideContent: text=\"Eat candies to grow\"", screen);
			foreach (string dlg in new string[] { "DlgBattleInfo", "DlgControl", "DlgJoyStick", "DlgHeadInfo", "DlgMiniMap", "DlgRuleTip" })
			{
				Assert.Contains("== " + dlg + "\n", screen);
			}
			PlayerBase role = PlayerRole.singleton.PlayerBase;
			Assert.Equal(30, ItemManager.singleton.CoinItems.Count);

			// The guided steps have no clock: past a whole match time the coins step is still on.
			screen = Run("wait 130", "screen");
			Step(EnumTutorialState.EnumTutoralWithCoins);
			Assert.Contains("m_Label_TimeCount: text=\"2:00\"", screen);
			Assert.DoesNotContain("== DlgSettlement", screen);

			// The coins do not come back; the last one brings the monsters.
			foreach (Item item in ItemManager.singleton.CoinItems.Values.ToList())
			{
				Step(EnumTutorialState.EnumTutoralWithCoins);
				role.SetPosition(item.Behaviour.TransCached.position);
				Run("wait 0.1");
			}
			Assert.Empty(ItemManager.singleton.CoinItems);
			Step(EnumTutorialState.EnumTutoralWithMonster);
			Assert.Contains("m_Label_GuideContent: text=\"Dash into the signs you beat\"", Run("screen"));
			Assert.True(PlayerManager.singleton.IsAllowUpdateAI);
			Assert.False(ItemManager.singleton.IsAllowUpdateItem);

			// The first kill readies the battle: the tutorial is over and saved as such, and the
			// tutorial's battle clock starts from TutorialBattleTime.
			PlayerManager.singleton.IsAllowAIProtect = false;
			PlayerBase monster = PlayerManager.singleton.CreatePlayerAI(role.TypeId % 3 + 1, 0);
			monster.SetPosition(role.Pos);
			screen = Run("wait 0.2", "screen");
			Assert.True(monster.IsDead);
			Step(EnumTutorialState.BATTLE_READY);
			Assert.Contains("m_Label_GuideContent: text=\"Avoid the signs that beat you\"", screen);
			Assert.Contains("m_Label_TimeCount: text=\"1:00\"", screen);
			Assert.False(TutorialManager.singleton.IsTutorialState);
			Assert.True(UserDataCenter.singleton.BaseData.isTutorialFinish);

			// Three seconds on the guide closes and the match goes on: coins come back.
			screen = Run("wait 3", "screen");
			Assert.Contains("m_Label_TimeCount: text=\"0:57\"", screen);
			Assert.False(DlgTutorial.singleton.IsVisible());
			Assert.True(InBattle && !role.IsDead);
			Assert.NotEmpty(ItemManager.singleton.CoinItems);

			// At 0:00 the results, then the board; Quit goes back to the menu.
			Run("wait 60");
			Assert.True(DlgSettlement.singleton.IsVisible());
			Run("click DlgSettlement.m_Button_Gain", "wait 1");
			Assert.True(DlgGameEnd.singleton.IsVisible());
			Run("click DlgGameEnd.m_Button_Quit", "wait 1");
			Assert.True(DlgGameStart.singleton.IsVisible());

			// The next play goes straight to a normal match.
			screen = Run("click DlgGameStart.m_Button_StartPlay", "wait 3", "screen");
			Assert.True(InBattle);
			Assert.Contains("m_Label_TimeCount: text=\"1:58\"", screen);
			Assert.DoesNotContain("== DlgTutorial", screen);
			Step(EnumTutorialState.BATTLE_READY);
		}
	}
}
