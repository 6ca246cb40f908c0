using System.Linq;
using Client.Data.GameConfig;
using Client.GameMain;
using Client.Item;
using Client.Player;
using Client.Scene;
using Client.UI;
using Client.UI.UICommon;
using Effect;
using UnityEngine;
using Xunit;
using static GameFixture;

/// <summary>
/// A match as a player plays it: from the main menu's start button through the battle HUD,
/// the controls, fights, death, the match end and back to the main menu.
/// </summary>
[Collection("Game")]
public class BattleTests
{
	private static PlayerBase Role
	{
		get { return PlayerRole.singleton.PlayerBase; }
	}

	/// <summary>
	/// A new AI fighter, without the newborn protection, standing on the role: its type beats
	/// the role (result -1 for the role) or loses to it (+1).
	/// </summary>
	private static PlayerBase Opponent(int roleResult)
	{
		int type = roleResult == 0 ? Role.TypeId : roleResult > 0 ? Role.TypeId % 3 + 1 : (Role.TypeId + 1) % 3 + 1;
		PlayerManager.singleton.IsAllowAIProtect = false;
		PlayerBase ai = PlayerManager.singleton.CreatePlayerAI(type, 0);
		Assert.Equal(roleResult, Role.GetFightResult(ai));
		ai.SetPosition(Role.Pos);
		return ai;
	}

	private static IXUIListItem Plate(PlayerBase player)
	{
		IXUIList list = DlgHeadInfo.singleton.uiBehaviour.m_List_HeadInfo;
		for (int i = 0; i < list.Count; i++)
		{
			IXUIListItem row = list.GetItemByIndex(i);
			if ((row.GetUIObject("Label_ID") as IXUILabel).GetText() == player.Name)
			{
				return row;
			}
		}
		return null;
	}

	/// <summary>
	/// The dash's duration and cooldown carry over from a match left during them.
	/// </summary>
	private static void DashReady()
	{
		while (DlgControl.singleton.IsRoleFireSkillCoolDown())
		{
			Run("wait 1");
		}
	}

	private static bool TipShown(IXUILabel tip)
	{
		return tip.IsVisible() && tip.CachedGameObject.GetComponent<ITweenHelper>().IsEnable();
	}

	[Fact]
	public void PlayLoadsTheLevelAndShowsTheHud()
	{
		using (Match match = new Match(1))
		{
			Assert.Contains("m_Progress_loading: value=0.3", match.Pressed);
			Assert.True(GameStateMachine.GetInstance().IsCurrentStateEquals(EnumStateType.GameStateBattle));
			foreach (string dlg in new string[] { "DlgBattleInfo", "DlgControl", "DlgJoyStick", "DlgHeadInfo", "DlgMiniMap", "DlgKillShow" })
			{
				Assert.Contains("== " + dlg + "\n", match.Loaded);
			}
			Assert.DoesNotContain("== DlgLoading", match.Loaded);
			Assert.Contains("m_Label_TimeCount: text=\"1:5", match.Loaded);
			Assert.True(Role != null && !Role.IsDead);
			// Level 1's row of the scene table: 5 AI fighters besides the role, 30 coins, 3 moving.
			Assert.Equal(6u, PlayerManager.singleton.TotalCount);
			Assert.True(PlayerManager.singleton.ListAllPlayer.Count > 1);
			// The load laid coins out; counted afresh, as the load lays them, since fighters keep picking them up.
			Assert.NotEmpty(ItemManager.singleton.CoinItems);
			ItemManager.singleton.DeleteAll();
			ItemManager.singleton.Init();
			Assert.Equal(30, ItemManager.singleton.CoinItems.Count);
			Assert.Equal(3, ItemManager.singleton.MoveCoinItems.Count);
		}
	}

	[Fact]
	public void JoystickKeysDashAndBoostDriveTheRole()
	{
		using (new Match(1, false))
		{
			// No coins or items on the way: a pickup refills stamina and changes speed.
			ItemManager.singleton.IsAllowUpdateItem = false;
			ItemManager.singleton.DeleteAll();
			Vector3 start = Role.Pos;
			Run("press DlgJoyStick.m_Sprite_Mask", "drag DlgJoyStick.m_Sprite_Mask 100 0", "wait 1", "release DlgJoyStick.m_Sprite_Mask");
			Assert.True(PlayerRole.singleton.Direction.x > 0.99f);
			Assert.True(Role.Pos.x - start.x > 1f);

			start = Role.Pos;
			Run("key UpArrow 1");
			Assert.True(PlayerRole.singleton.Direction.y > 0.99f);
			Assert.True(Role.Pos.z - start.z > 1f);

			// The fire button dashes; a second press during the dash only shows the tip, so does Q.
			DashReady();
			int dashes = DlgControl.singleton.FireSkillCount;
			Run("press DlgControl.m_Button_Fire", "release DlgControl.m_Button_Fire");
			Assert.True(Role.StateManager.CheckIsCurrentState(EnumState.eState_Attack));
			Assert.Equal(dashes + 1, DlgControl.singleton.FireSkillCount);
			ITweenHelper tip = DlgKillShow.singleton.uiBehaviour.m_FireSkillTipLabel.CachedGameObject.GetComponent<ITweenHelper>();
			Assert.False(tip.IsEnable());
			Run("key Q");
			Assert.True(TipShown(DlgKillShow.singleton.uiBehaviour.m_FireSkillTipLabel));
			Assert.Equal(dashes + 1, DlgControl.singleton.FireSkillCount);

			// Holding the speed button (then F) speeds up and drains stamina; releasing stops it.
			Run("wait 3");
			int speed = Role.RealSpeed;
			Run("press DlgControl.m_Button_ChangeSpeed", "wait 0.5");
			Assert.True(Role.RealSpeed > speed);
			Assert.True(Role.AddedSpeedSkillTime < 1f);
			float stamina = Role.AddedSpeedSkillTime;
			Run("release DlgControl.m_Button_ChangeSpeed", "wait 1");
			Assert.Equal(speed, Role.RealSpeed);
			Assert.True(Role.AddedSpeedSkillTime > stamina);
			// F is the editor's key: off the editor a held boost reads the finger on the button.
			stamina = Role.AddedSpeedSkillTime;
			RuntimePlatform platform = Engine.Platform;
			Engine.Platform = RuntimePlatform.WindowsEditor;
			try
			{
				Run("key F 0.5");
			}
			finally
			{
				Engine.Platform = platform;
			}
			Assert.True(Role.AddedSpeedSkillTime < stamina);
			Run("wait 1");
			Assert.Equal(speed, Role.RealSpeed);
		}
	}

	[Fact]
	public void SettingsPauseAndDebugKeys()
	{
		using (new Match(1, false))
		{
			string screen = Run("click DlgBattleInfo.m_Button_Setting", "screen");
			Assert.Contains("== DlgContinue", screen);
			Assert.Contains("m_Label_Score_Title: text=\"Score\"", screen);
			Assert.Contains("m_Label_Kill_Title: text=\"KILL\"", screen);
			Assert.False(DlgControl.singleton.IsVisible() || DlgJoyStick.singleton.IsVisible() || DlgMiniMap.singleton.IsVisible());
			Run("click DlgContinue.m_Button_Reborn", "wait 0.5");
			Assert.False(DlgContinue.singleton.IsVisible());
			Assert.True(DlgControl.singleton.IsVisible() && DlgJoyStick.singleton.IsVisible() && DlgMiniMap.singleton.IsVisible());
			Assert.Equal(0u, Role.DeathCount);

			// G: slow motion and the dash's cooldown over; again: normal speed.
			DashReady();
			Run("key Q", "wait 3.5");
			Assert.True(DlgControl.singleton.IsRoleFireSkillCoolDown());
			Run("key G");
			Assert.Equal(0.3f, Time.timeScale);
			Assert.False(DlgControl.singleton.IsRoleFireSkillCoolDown());
			Run("key G");
			Assert.Equal(1f, Time.timeScale);

			// X shows the rule wheel, I turns it one step, X hides it.
			Run("key X");
			Assert.True(DlgRuleTip.singleton.IsVisible());
			Transform wheel = DlgRuleTip.singleton.uiBehaviour.m_Sprite_palm.CachedTransform.parent;
			Run("key I", "wait 1");
			Assert.Equal(240f, wheel.eulerAngles.z, 1);
			Run("key X");
			Assert.False(DlgRuleTip.singleton.IsVisible());
		}
	}

	[Fact]
	public void BackKeyAsksBeforeLeavingTheMatch()
	{
		using (new Match(1, false))
		{
			// Before the tutorial is finished the back key does nothing in battle.
			PlayerPrefs.SetString("isTutorialFinish", "");
			Run("key Escape");
			Assert.False(DlgQuit.singleton.IsVisible());
			PlayerPrefs.SetString("isTutorialFinish", "true");
			string screen = Run("key Escape", "screen");
			Assert.Contains("m_Label_QuitTip: text=\"The match is not over", screen);
			Run("click DlgQuit.m_Button_No");
			Assert.False(DlgQuit.singleton.IsVisible());
			Assert.True(GameStateMachine.GetInstance().IsCurrentStateEquals(EnumStateType.GameStateBattle));
			Run("key Escape", "click DlgQuit.m_Button_Yes", "wait 1");
			Assert.True(GameStateMachine.GetInstance().IsCurrentStateEquals(EnumStateType.GameStateMain));
			Assert.True(DlgGameStart.singleton.IsVisible());
			Assert.False(DlgBattleInfo.singleton.IsVisible());
		}
	}

	[Fact]
	public void HeldItemNeedsATargetNearby()
	{
		using (new Match(2, false))
		{
			Assert.Equal(2, GameSceneManager.singleton.SceneIndex);
			Assert.True(DlgControl.singleton.uiBehaviour.m_Button_Item.IsVisible());

			// A slowing item (it needs a fighter within its range) is picked up on contact.
			ItemManager.singleton.CreateNewItem(101, Role.Pos, 0);
			Run("wait 0.1");
			Assert.Equal(101, Role.CurrentItem.Id);
			Assert.Contains("m_Sprite_Item: sprite=icon_slow", Run("screen"));

			// Nobody near: E shows the tip and the item is kept.
			Run("key E");
			Assert.True(TipShown(DlgKillShow.singleton.uiBehaviour.m_UnUseTipLabel));
			Assert.NotNull(Role.CurrentItem);

			// A fighter near: the item button uses it on them.
			PlayerBase ai = Opponent(0);
			ai.SetPosition(Role.Pos + new Vector3(4, 0, 0));
			Run("wait 0.1");
			int speed = ai.RealSpeed;
			Run("click DlgControl.m_Button_Item", "wait 0.5");
			Assert.Null(Role.CurrentItem);
			Assert.False(DlgControl.singleton.uiBehaviour.m_Sprite_Item.IsVisible());
			Assert.True(ai.RealSpeed < speed);
		}
	}

	[Fact]
	public void FightsAndCoinsScore()
	{
		using (new Match(1, false))
		{
			// A coin touched gives a point and goes.
			Item coin = ItemManager.singleton.CoinItems.Values.First();
			int point = Role.Point;
			Role.SetPosition(coin.Behaviour.TransCached.position);
			Run("wait 0.1");
			Assert.Equal(point + 1, Role.Point);
			Assert.False(ItemManager.singleton.CoinItems.ContainsKey(coin.ID));

			// No more coins on the way: the score label shows a pickup up to a second late.
			ItemManager.singleton.IsAllowUpdateItem = false;
			ItemManager.singleton.DeleteAll();

			// The role beats one sign: two kills in a row feed the kill queue.
			PlayerBase first1 = Opponent(1);
			Run("wait 0.2");
			Assert.True(first1.IsDead);
			Assert.Equal(1u, Role.KillCount);
			string screen = Run("screen");
			Assert.Contains("TitleLabel: text=\"First Blood\"", screen);
			Assert.Contains(" Label: text=\"" + Role.Name + " defeated " + first1.Name + "\"", screen);
			PlayerBase second = Opponent(1);
			Run("wait 2.5");
			Assert.True(second.IsDead);
			screen = Run("screen");
			Assert.Contains("TitleLabel: text=\"Double Kill\"", screen);
			Assert.Contains("m_Label_KillCount: text=\"2\"", screen);
			Assert.Contains("m_Label_MyScore: text=\"" + Role.Point + "\"", screen);
			Assert.False(Plate(first1).IsVisible());

			// A sign that beats the role knocks it out.
			PlayerBase winner = Opponent(-1);
			Run("wait 0.2");
			Assert.True(Role.IsDead);
			Assert.Equal(1u, winner.KillCount);
		}
	}

	[Fact]
	public void RenewedProtectionAndReusedEffectsKeepTheirOwnTime()
	{
		using (new Match(1, false))
		{
			// Protection renewed before its end lasts the new duration.
			Role.EnterProtect(1f);
			Run("wait 0.6");
			Role.EnterProtect(1f);
			Run("wait 0.6");
			Assert.True(Role.IsInProtect);
			Run("wait 0.6");
			Assert.False(Role.IsInProtect);

			// A timed effect stopped early and handed out again is not stopped by its first timer
			// (1.5 s for fx_destroy).
			int id = (int)EnumEffect.UserBodyDestoryFlashEffect;
			GameObject effect = EffectManager.singleton.PlayEffect(id, Role);
			Run("wait 1");
			EffectManager.singleton.StopEffect(id, effect);
			// The pool hands its stopped instances out in turn.
			GameObject again;
			do
			{
				again = EffectManager.singleton.PlayEffect(id, Role);
			} while (again != effect);
			Run("wait 0.8");
			Assert.True(effect.activeSelf);
			Run("wait 1");
			Assert.False(effect.activeSelf);
		}
	}

	[Fact]
	public void DeathOffersContinueAndExitAddsTheKills()
	{
		using (Match match = new Match(1, false))
		{
			Opponent(1);
			Run("wait 0.2");
			PlayerBase winner = Opponent(-1);
			Run("wait 1");
			Assert.True(Role.IsDead);
			Assert.False(DlgContinue.singleton.IsVisible());
			// A dash pressed while dead does nothing.
			int dashes = DlgControl.singleton.FireSkillCount;
			Run("key Q");
			Assert.Equal(dashes, DlgControl.singleton.FireSkillCount);
			Assert.False(DlgKillShow.singleton.uiBehaviour.m_FireSkillTipLabel.CachedGameObject.GetComponent<ITweenHelper>().IsEnable());
			string screen = Run("wait 1", "screen");
			Assert.Contains("m_Label_Desc: text=\"You were defeated by " + winner.Name + "\"", screen);
			Assert.Contains("m_Label_KillCount: text=\"1\"", screen);

			Run("click DlgContinue.m_Button_Reborn", "wait 0.5");
			Assert.False(Role.IsDead);
			Assert.False(DlgContinue.singleton.IsVisible());
			Assert.True(DlgControl.singleton.IsVisible() && DlgJoyStick.singleton.IsVisible());

			// The day's last free continue shows the interstitial first, then revives.
			string today = System.DateTime.Now.ToString("yyyyMMdd");
			PlayerPrefs.SetString("CONTINUEADLastWatchDate", today);
			PlayerPrefs.SetInt("CONTINUEADRemainADTimes", 1);
			Run("wait 3.5");
			Opponent(-1);
			Run("wait 2");
			Assert.True(DlgContinue.singleton.IsVisible());
			Run("click DlgContinue.m_Button_Reborn", "wait 0.5");
			Assert.Equal(0, PlayerPrefs.GetInt("CONTINUEADRemainADTimes"));
			Assert.False(Role.IsDead);
			Assert.False(DlgContinue.singleton.IsVisible());

			// Exit: the kills go to the saved total, and the menu shows.
			Run("wait 3.5");
			Opponent(-1);
			Run("wait 2", "click DlgContinue.m_Button_Exit", "wait 1");
			Assert.Equal(match.KillTotal + 1, PlayerPrefs.GetInt("killtotal"));
			Assert.True(GameStateMachine.GetInstance().IsCurrentStateEquals(EnumStateType.GameStateMain));
		}
	}

	[Fact]
	public void TimerEndSettlesCoinsAndTheBoardPlaysAgain()
	{
		using (Match match = new Match(1))
		{
			Run("wait 118");
			Assert.True(PlayerRole.singleton.IsGameOver);
			string screen = Run("screen");
			Assert.Contains("== DlgSettlement", screen);
			Assert.DoesNotContain("== DlgBattleInfo", screen);
			Assert.Contains("m_Label_ScoreValue: text=\"" + PlayerRole.singleton.Point + "\"", screen);
			int kill = (int)PlayerRole.singleton.KillCount;

			// The score's bonus counts up, the rank sprite names its row, the multiplier gives the total.
			Run("wait 20");
			DlgSettlementBehaviour settlement = DlgSettlement.singleton.uiBehaviour;
			int basic = int.Parse(settlement.m_Label_Coin.GetText());
			int total = int.Parse(settlement.m_Label_TotalCoin.GetText());
			string rank = new System.Collections.Generic.Dictionary<int, string> { { 10, "c" }, { 20, "b" }, { 30, "a" }, { 50, "s" }, { 80, "ss" } }[basic];
			Assert.Contains("m_Sprite_Rank: sprite=" + rank + "\n", Run("screen"));
			Assert.Contains(total / basic, new int[] { 1, 2, 3, 5 });
			Assert.Equal(0, total % basic);
			string rankValue = settlement.m_Label_RankValue.GetText();

			// A video watched doubles the total; Gain saves the coins, the kills and the bests,
			// then the results board lists the role.
			Run("click DlgSettlement.m_Button_AD", "wait 5");
			Assert.Equal((2 * total).ToString(), settlement.m_Label_TotalCoin.GetText());
			Assert.False(settlement.m_Button_AD.IsVisible());
			screen = Run("click DlgSettlement.m_Button_Gain", "wait 1", "screen");
			Assert.Equal(match.Coin + 2 * total, PlayerPrefs.GetInt("Coin"));
			Assert.Equal(match.KillTotal + kill, PlayerPrefs.GetInt("killtotal"));
			Assert.True(PlayerPrefs.GetInt("TopScore") >= (int)PlayerRole.singleton.Point);
			Assert.Contains("== DlgGameEnd", screen);
			Assert.Contains("m_Label_MyInfo: text=\"" + PlayerRole.singleton.Name + "\"", screen);
			Assert.Contains("m_Label_MyRank: text=\"" + rankValue + "\"", screen);
			Assert.Contains("HighScore: text=", screen);

			// Sharing from the board gives a hundred coins.
			Run("click DlgGameEnd.m_Button_Rate", "wait 0.5");
			Assert.Equal(match.Coin + 2 * total + 100, PlayerPrefs.GetInt("Coin"));

			// Play again: a fresh match in the same level.
			screen = Run("click DlgGameEnd.m_Button_Play", "wait 2", "screen");
			Assert.False(PlayerRole.singleton.IsGameOver);
			Assert.DoesNotContain("== DlgGameEnd", screen);
			Assert.Contains("m_Label_TimeCount: text=\"1:5", screen);
			Assert.True(GameStateMachine.GetInstance().IsCurrentStateEquals(EnumStateType.GameStateBattle));
		}
	}

	[Fact]
	public void Level3EndsWhenTheLivesRunOut()
	{
		using (new Match(3, false))
		{
			for (int life = 1; life < BattleConfig.MaxLife; life++)
			{
				Opponent(-1);
				string screen = Run("wait 2", "screen");
				Assert.Contains("m_Label_revive: text=\"Revive\r\n(" + (BattleConfig.MaxLife - life) + "/" + (BattleConfig.MaxLife - 1) + ")\"", screen);
				Run("click DlgContinue.m_Button_Reborn", "wait 3.5");
			}
			Opponent(-1);
			Run("wait 2");
			Assert.True(PlayerRole.singleton.IsGameOver);
			Assert.False(DlgContinue.singleton.IsVisible());
			Assert.True(DlgSettlement.singleton.IsVisible());

			// Home on the results board goes back to the menu.
			Run("wait 20", "click DlgSettlement.m_Button_Gain", "wait 1", "click DlgGameEnd.m_Button_Quit", "wait 1");
			Assert.True(GameStateMachine.GetInstance().IsCurrentStateEquals(EnumStateType.GameStateMain));
			Assert.True(DlgGameStart.singleton.IsVisible());
		}
	}
}
