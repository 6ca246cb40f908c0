using System.Collections.Generic;
using Client.BattleTip;
using Client.Common;
using Client.Item;
using Client.Player;
using Client.Tutorial;
using Client.UI;
using Client.UI.UICommon;
using UnityEngine;
using Xunit;

/// <summary>
/// The player and tutorial state machines and the kill tips, on players built as
/// PlayerManager.CreatePlayer builds them, but neither registered nor active: out of any match,
/// and they do not run into each other.
/// </summary>
[Collection("Game")]
public class TypesTests
{
	private static PlayerBase NewPlayer(uint id, int type, string name)
	{
		PlayerBase player = new PlayerBase(id, type, 0);
		player.SetActive(false);
		player.Name = name;
		return player;
	}

	[Fact]
	public void PlayerStateRefusesUnknownAndCurrentAndLeavesBeforeEntering()
	{
		PlayerBase player = NewPlayer(9001, 1, "Ada");
		try
		{
			PlayerStateManager states = player.StateManager;
			states.Init();
			Assert.False(states.ChangeState(EnumState.eState_Run));
			Assert.False(states.ChangeState((EnumState)99));
			Assert.Equal(EnumState.eState_Run, states.GetCurrent());

			Assert.True(states.ChangeState(EnumState.eState_BeAttack));
			// BeAttacked's leave restores the speed, then Idle's enter stops the player
			Assert.True(states.ChangeState(EnumState.eState_Idle));
			Assert.Equal(0, player.RealSpeed);
			Assert.True(states.ChangeState(EnumState.eState_Run));
			Assert.NotEqual(0, player.RealSpeed);
		}
		finally
		{
			player.Dispose();
		}
	}

	[Fact]
	public void KillQueuesOneTipAndCountsIt()
	{
		PlayerBase killer = NewPlayer(9002, 1, "Ada"), victim = NewPlayer(9003, 2, "Bob");
		int count = BattleTipInfoManager.singleton.SendMessageCount;
		DlgKillShow.singleton.SetVisible(true);
		try
		{
			killer.OnKillEnemy(victim);
			Assert.Equal(count + 1, BattleTipInfoManager.singleton.SendMessageCount);
			GameFixture.Run("wait 0.1");
			IXUIListItem row = DlgKillShow.singleton.uiBehaviour.m_List_Show.GetItemByIndex(0);
			Assert.True(row.IsVisible());
			Assert.Equal("First Blood", ((IXUILabel)row.GetUIObject("TitleLabel")).GetText());
			Assert.Equal("Ada defeated Bob", ((IXUILabel)row.GetUIObject("Label")).GetText());
			// each tip shows for 2 s; with one queued the row then stays hidden
			GameFixture.Run("wait 2.5");
			Assert.False(row.IsVisible());
		}
		finally
		{
			BattleTipInfoManager.singleton.SendMessageCount = count;
			DlgKillShow.singleton.SetVisible(false);
			killer.Dispose();
			victim.Dispose();
		}
	}
}
