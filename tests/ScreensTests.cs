/*
 * Opens dialogs directly through their singletons' SetVisible and drives them with GameFixture
 * commands such as "select", "click", "type", "wait" and "screen". Assertions read widget state,
 * singletons such as AudioManager and GameStateMachine, and log lines. Each test hides what it
 * opened, or returns to the main state, so the next test starts from the menu.
 */
using System.Collections.Generic;
using Client.GameMain;
using Client.Player;
using Client.UI;
using Client.UI.UICommon;
using Common;
using norleTia.Audio;
using UnityEngine;
using Xunit;

/// <summary>
/// Screens of the game that the current flow does not open: each is shown through its singleton
/// and does what its own code says.
/// </summary>
[Collection("Game")]
public class ScreensTests
{
	[Fact]
	public void LoginPlaysWithTheTypedNameAndItsCheckboxMutesSound()
	{
		// HasKey is read separately because GetString returns a value even for a missing key;
		// finally then restores the name or deletes the key.
		bool hadName = PlayerPrefs.HasKey("NickName");
		string savedName = PlayerPrefs.GetString("NickName");
		List<string> logs = new List<string>();
		Application.LogCallback onLog = (text, stack, type) => logs.Add(text);
		Application.logMessageReceived += onLog;
		DlgLogin.singleton.SetVisible(true);
		// Each select toggles the checkbox: the first mutes and the second unmutes. The appraise
		// button is expected to log an OpenURL line for a store page.
		GameFixture.Run("select DlgLogin.m_Checkbox_Sound", "click DlgLogin.m_Button_Appraise");
		Application.logMessageReceived -= onLog;
		Assert.True(AudioManager.singleton.IsMuted);
		Assert.Contains(logs, line => line.StartsWith("OpenURL: market://details?id="));
		GameFixture.Run("select DlgLogin.m_Checkbox_Sound");
		Assert.False(AudioManager.singleton.IsMuted);

		// Two seconds give the play button time to reach the battle state under the typed name.
		GameFixture.Run("type DlgLogin.m_Input_Name Ada", "click DlgLogin.m_Button_Play", "wait 2");
		try
		{
			Assert.True(GameStateMachine.GetInstance().IsCurrentStateEquals(EnumStateType.GameStateBattle));
			Assert.Equal("Ada", Singleton<PlayerRole>.singleton.Name);
			Assert.False(DlgLogin.singleton.IsVisible());
			Assert.True(DlgBattleInfo.singleton.IsVisible());
		}
		finally
		{
			// Returning to the main state and waiting lets the battle screens close before the
			// next test.
			GameStateMachine.GetInstance().ChangeState(EnumStateType.GameStateMain);
			GameFixture.Run("wait 2");
			if (hadName)
				PlayerPrefs.SetString("NickName", savedName);
			else
				PlayerPrefs.DeleteKey("NickName");
		}
	}

	[Fact]
	public void ConfigSwitchesTheLanguageThatTheSplashFollows()
	{
		DlgConfig.singleton.SetVisible(true);
		Assert.Equal("中文", DlgConfig.singleton.uiBehaviour.m_Label_Chinese.GetText());
		// Picking Chinese closes the config dialog, and the splash then shows its Chinese label;
		// after English, it keeps that label hidden.
		GameFixture.Run("click DlgConfig.m_Button_Chinese");
		Assert.False(DlgConfig.singleton.IsVisible());
		DlgSplash.singleton.SetVisible(true);
		Assert.True(DlgSplash.singleton.uiBehaviour.m_Label_textCN.IsVisible());

		DlgConfig.singleton.SetVisible(true);
		GameFixture.Run("click DlgConfig.m_Button_English");
		DlgSplash.singleton.SetVisible(true);
		Assert.False(DlgSplash.singleton.uiBehaviour.m_Label_textCN.IsVisible());
		DlgSplash.singleton.SetVisible(false);
	}

	[Fact]
	public void ReviveCountsDownAndCloses()
	{
		DlgRevive.singleton.SetVisible(true);
		// After 1.5 s the bar is expected near its middle (0.4 to 0.6) with the dialog still open.
		// Two more seconds, 3.5 s in all, must close it without input.
		GameFixture.Run("wait 1.5");
		Assert.True(DlgRevive.singleton.IsVisible());
		Assert.InRange(DlgRevive.singleton.uiBehaviour.m_ProgressBar_Time.value, 0.4f, 0.6f);
		GameFixture.Run("wait 2");
		Assert.False(DlgRevive.singleton.IsVisible());
	}

	[Fact]
	public void AvatarSelectListsTheAvatarsAndKeepsTheSelection()
	{
		DlgAvatarSelect.singleton.SetVisible(true);
		IXUIList list = DlgAvatarSelect.singleton.uiBehaviour.m_List_Avatars;
		// Three avatars, with the first selected on the first show. Selecting index 2 must survive
		// a hide and show, and the screen dump must show a Label_Level with text "Paper".
		Assert.Equal(3, list.Count);
		Assert.Equal(0, list.GetSelectedIndex());
		GameFixture.Run("select DlgAvatarSelect.m_List_Avatars[2]");
		DlgAvatarSelect.singleton.SetVisible(false);
		DlgAvatarSelect.singleton.SetVisible(true);
		Assert.Equal(2, list.GetSelectedIndex());
		string screen = GameFixture.Run("screen");
		Assert.Contains("Label_Level: text=\"Paper\"", screen);
		DlgAvatarSelect.singleton.SetVisible(false);
	}

	[Fact]
	public void PrizeDrawShowsThePickedModelAndPlaysTheResult()
	{
		DlgStorePrizeDraw.singleton.SetVisible(true);
		// The stone button shows the stone background and hides the cloth one.
		GameFixture.Run("click DlgStorePrizeDraw.m_Button_Stone");
		Transform userSlot = GameBehaviour.Instance.RenderStoreUserModel.GetChild(0);
		Assert.True(DlgStorePrizeDraw.singleton.uiBehaviour.m_Sprite_StoneBg.IsVisible());
		Assert.False(DlgStorePrizeDraw.singleton.uiBehaviour.m_Sprite_ClothBg.IsVisible());
		// Three seconds let the draw finish. Each slot then holds one model: the user's prefixed
		// "shitou" playing SKILL02, the opponent's prefixed "jiandao" playing DEATH.
		GameFixture.Run("click DlgStorePrizeDraw.m_Button_attack", "wait 3");
		Transform aiSlot = GameBehaviour.Instance.RenderStoreAIModel.GetChild(0);
		Assert.Equal(1, userSlot.childCount);
		Assert.StartsWith("shitou", userSlot.GetChild(0).name);
		Assert.StartsWith("jiandao", aiSlot.GetChild(0).name);
		Assert.True(userSlot.GetChild(0).Find("Model").GetComponent<Animation>().IsPlaying("SKILL02"));
		Assert.True(aiSlot.GetChild(0).Find("Model").GetComponent<Animation>().IsPlaying("DEATH"));
		// Attacking again replaces the opponent model instead of adding one.
		GameFixture.Run("click DlgStorePrizeDraw.m_Button_attack", "wait 3");
		Assert.Equal(1, aiSlot.childCount);

		// Its quit button takes the picked model away and closes the screen.
		Assert.DoesNotContain("== DlgStorePrizeDraw", GameFixture.Run("click DlgStorePrizeDraw.m_Button_Quit", "wait 0.1", "screen"));
		// After quitting, the dump lacks the DlgStorePrizeDraw header and the user slot is empty.
		Assert.Equal(0, userSlot.childCount);
	}

	[Fact]
	public void BackGroundCloudsDrift()
	{
		DlgBackGround.singleton.SetVisible(true);
		IXUIList clouds = DlgBackGround.singleton.uiBehaviour.m_List_Cloud;
		// The last cloud is used, and placed at x 0.
		Transform cloud = clouds.GetItemByIndex(clouds.Count - 1).CachedTransform;
		// Away from the left edge, where a cloud jumps back to the right.
		cloud.localPosition = Vector3.zero;
		float x = cloud.localPosition.x;
		GameFixture.Run("wait 1");
		// After one second x must have fallen by 15 to 36, so clouds move left at roughly that
		// rate.
		Assert.InRange(x - cloud.localPosition.x, 15f, 36f);
		DlgBackGround.singleton.SetVisible(false);
	}

	[Fact]
	public void SignHidesItsMarkers()
	{
		DlgSign.singleton.SetVisible(true);
		// On show, both the crown and skiller sprites are expected hidden.
		Assert.False(DlgSign.singleton.uiBehaviour.m_Sprite_Crown.IsVisible());
		Assert.False(DlgSign.singleton.uiBehaviour.m_Sprite_Skiller.IsVisible());
		DlgSign.singleton.SetVisible(false);
	}

	[Fact]
	public void AlertStaysWhenAllDialogsClose()
	{
		DlgAlert.singleton.SetVisible(true);
		// Closing with Mask_Logic must leave the alert up; the menu is shown again for later
		// tests.
		UIManager.singleton.CloseAllDlg(CloseMask.Mask_Logic);
		Assert.True(DlgAlert.singleton.IsVisible());
		DlgAlert.singleton.SetVisible(false);
		DlgGameStart.singleton.SetVisible(true);
	}
}
