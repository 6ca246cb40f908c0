/*
 * Shows the defeat screen when the local player dies and offers two ways on: revive or leave.
 * OnShow hides the joystick, control and minimap dialogs, stops the music and fills in the score,
 * kill, cause-of-death and time labels. While the screen is visible, FixedUpdate keeps copying the
 * remaining time from the battle info dialog. The revive button may go through an interstitial ad
 * before SetUI, which restores what OnShow hid and revives the player. The exit button records
 * kills and analytics, then returns to the main game state, possibly after a reward video.
 */
using Client.Data.User;

namespace Client.UI
{
    using Client.GameMain;
    using norleTia.Platform;
    using Client.Player;
    using UnityEngine;
    using Client.UI.UICommon;
    public class DlgContinue : DlgBase<DlgContinue, DlgContinueBehaviour>
    {
        public override string fileName
        {
            get
            {
                return "DlgContinue";
            }
        }
        public override void Init()
        {
        }

        protected override void OnShow()
        {
            base.OnShow();
            norleTia.Audio.AudioManager.singleton.Play("lose");
            DlgJoyStick.singleton.Init();
            DlgJoyStick.singleton.SetVisible(false);
            DlgControl.singleton.SetVisible(false);
            DlgMiniMap.singleton.SetVisible(false);
            norleTia.Audio.AudioManager.singleton.StopMusic();
            uiBehaviour.m_Label_Score_Title.SetText(LanguageManager.singleton.GetLabelById(3));
            uiBehaviour.m_Label_Time_Title.SetText(LanguageManager.singleton.GetLabelByDesc("SURVIVALTIME"));
            uiBehaviour.m_Label_TimeRemain_Title.SetText(LanguageManager.singleton.GetLabelByDesc("TimeLeft"));
                    uiBehaviour.m_Label_Kill_Title.SetText(LanguageManager.singleton.GetLabelByDesc("KILL"));
            
            // Battle maps show a revive counter and hide the remaining-time row; other maps show
            // survival time and remaining time instead.
            if (DlgGameStart.singleton.CurrentLevelChoose == (uint)PathFinding.MapType.Battle)
            {
                // The counter shows lives left over revives allowed: with MaxLife 3 and DeathCount
                // 1 it reads (2/2), and after a second death it reads (1/2).
                uiBehaviour.m_Label_revive.SetText(LanguageManager.singleton.GetLabelByDesc("Revive") + "\r\n(" + (Client.Data.GameConfig.BattleConfig.MaxLife - PlayerRole.singleton.DeathCount) + "/" + (Client.Data.GameConfig.BattleConfig.MaxLife - 1) +")");
                uiBehaviour.m_RemainTime.SetVisible(false);
            }
            else
            {
                uiBehaviour.m_Label_revive.SetText(LanguageManager.singleton.GetLabelByDesc("Revive"));
                uiBehaviour.m_RemainTime.SetVisible(true);
                // Seconds since the last reborn, rounded up; 125.2 s becomes 126, shown as "2:06".
                int remainTime = Mathf.CeilToInt(Time.time - PlayerRole.singleton.PlayerBase.LastRebornTime);
                string time = string.Concat(remainTime / 60, ":", (remainTime % 60).ToString("00"));
                uiBehaviour.m_Label_Time.SetText(time);
                // Remaining time is copied as text from the battle info dialog rather than
                // recomputed, and FixedUpdate keeps refreshing it.
                uiBehaviour.m_Label_TimeRemain.SetText(DlgBattleInfo.singleton.uiBehaviour.m_Label_TimeCount.GetText());
            }

            uiBehaviour.m_Label_Defeat.SetText(LanguageManager.singleton.GetLabelById(104));
            string killNameLable = null;
            var str = new System.Text.StringBuilder();
            // The cause-of-death text depends on whether the last death came from another player's
            // attack.
            if (PlayerRole.singleton.PlayerBase.LastDeadByOtherAttack)
            {
                PlayerBase enemiesPlayer = PlayerManager.singleton.GetPlayer(PlayerRole.singleton.PlayerBase.EnemiesId);
                killNameLable = LanguageManager.singleton.GetLabelByDesc("Defeated_By_Other");
                str = str.Append(killNameLable);
                if (enemiesPlayer != null)
                {
                    // The label's %Name placeholder is filled with the killer's name; if the enemy
                    // id resolves to no player, the placeholder text is left in place.
                    str = str.Replace("%Name", enemiesPlayer.Name);
                }
            }
            else
            {
                killNameLable = LanguageManager.singleton.GetLabelByDesc("Defeated_By_Self");
                str = str.Append(killNameLable);
            }
            uiBehaviour.m_Label_Desc.SetText(str.ToString());

            uiBehaviour.m_Label_KillCount.SetText(PlayerRole.singleton.LastKillCount.ToString());
            uiBehaviour.m_Label_Score.SetText(PlayerRole.singleton.PlayerBase.LastPoint.ToString());

            // In auto-test runs the dialog closes itself at once and the player is revived through
            // SetUI, with no button press.
            if (GameBehaviour.Instance.autoTest)
                SetUI();
        }

        public override void Update()
        {
            base.Update();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // The copy runs only while the dialog is shown.
            if (IsVisible())
            {
                uiBehaviour.m_Label_TimeRemain.SetText(DlgBattleInfo.singleton.uiBehaviour.m_Label_TimeCount.GetText());
            }
        }

        public override void Reset()
        {
        }

        public override void RegisterEvent()
        {
            // Reborn maps to the continue handler and Exit to the close handler; both handlers
            // return true.
            uiBehaviour.m_Button_Reborn.RegisterClickEventHandler(OnButtonContinueClick);
            uiBehaviour.m_Button_Exit.RegisterClickEventHandler(OnButtonCloseClick);
        }

        bool OnButtonCloseClick(IXUIObject uiObject)
        {
            // Game-time progress stops before any stat is stored or the state changes.
            PlayerRole.singleton.StopGameTimeProgress();
            // 用于解决单机模式费广告用户的资源首次获得结算问题
            PlayerPrefs.SetInt("killtotal", PlayerPrefs.GetInt("killtotal") + (int)PlayerRole.singleton.KillCount);
            // PlayerPrefs.GetInt returns 0 for a missing key, so the first exit simply stores this
            // session's kills; Save writes the total out at once.
            PlayerPrefs.Save();
            // Kill and death counts are sent as analytics events tagged by battle level; other
            // scenes send none of these three events.
            if (Scene.GameSceneManager.singleton.SceneIndex == (int)Scene.EnumScene.BattleLevel1)
            {
                norleTia.Platform.PluginToolWrapper.singleton.ToggleUMEvent("NL_disconnect");
                norleTia.Platform.PluginToolWrapper.singleton.ToggleUMEvent("NL_dis_kill", (int)PlayerRole.singleton.KillCount);
                norleTia.Platform.PluginToolWrapper.singleton.ToggleUMEvent("NL_dis_death", (int)PlayerRole.singleton.DeathCount);
            }
            else if (Scene.GameSceneManager.singleton.SceneIndex == (int)Scene.EnumScene.BattleLevel2)
            {
                norleTia.Platform.PluginToolWrapper.singleton.ToggleUMEvent("HL_disconnect");
                norleTia.Platform.PluginToolWrapper.singleton.ToggleUMEvent("HL_dis_kill", (int)PlayerRole.singleton.KillCount);
                norleTia.Platform.PluginToolWrapper.singleton.ToggleUMEvent("HL_dis_death", (int)PlayerRole.singleton.DeathCount);
            }
            // A separate event marks leaving during the first battle.
            if(UserDataCenter.singleton.BattleData.isFristBattle)
            {
                norleTia.Platform.PluginToolWrapper.singleton.ToggleUMEvent("SHOW_disconnect");
            }

            // If a reward video is ready and DEATHAD may be shown now, the return to the main
            // state waits for the ad's success callback and the show time is recorded; otherwise
            // the state changes at once.
            if (norleTia.Platform.PluginToolWrapper.singleton.HeyzapSDK_IsRewardVideoAdReady() && Data.User.UserBaseData.singleton.CanShowRewardVieo(Common.RewardVideoType.DEATHAD))
            {
                norleTia.Platform.PluginToolWrapper.singleton.RegisterHeyzapSDKWatchRewardVideoAdSuccessCallBack(() =>
                {
                    GameStateMachine.GetInstance().ChangeState(EnumStateType.GameStateMain);
                });
                norleTia.Platform.PluginToolWrapper.singleton.HeyzapSDK_ShowRewardVideoAd();
                Data.User.UserBaseData.singleton.SetLastRewardVideoTime(Common.RewardVideoType.DEATHAD, Data.User.UserBaseData.singleton.GetLocalTime());
            }
            else
            {
                GameStateMachine.GetInstance().ChangeState(EnumStateType.GameStateMain);
            }
            return true;
        }

        private bool OnButtonContinueClick(IXUIObject uiObject)
        {
            // Each continue with an interstitial ready uses up one CONTINUEAD count. The ad is
            // shown only when that count reaches exactly 0, and revival then waits for the
            // registered callback; otherwise the player continues at once.
            if (norleTia.Platform.PluginToolWrapper.singleton.HeyzapSDK_IsInterstitialAdReady())
            {
                Debug.Log("========插屏广告准备完成=======");
                UserDataCenter.singleton.BaseData.MinusRemainADTime(Common.RewardVideoType.CONTINUEAD);
                if (UserBaseData.singleton.GetRemainADCount(Common.RewardVideoType.CONTINUEAD) == 0)
                {
                    Debug.Log("========插屏广告次数first=======" + UserBaseData.singleton.GetRemainADCount(Common.RewardVideoType.CONTINUEAD));
                    norleTia.Platform.PluginToolWrapper.singleton.RegisterHeyzapSDKWatchRewardVideoAdSuccessCallBack(() =>
                    {
                        SetUI();
                    });
                    norleTia.Platform.PluginToolWrapper.singleton.HeyzapSDK_ShowInterstitialAd();
                    
                    return true;
                }
                else
                {
                    Debug.Log("========插屏广告次数second=======" + UserBaseData.singleton.GetRemainADCount(Common.RewardVideoType.CONTINUEAD));
                    SetUI();
                    return true;
                }
            }
            else
            {
                Debug.Log("========插屏广告未准备好=======");
                // A load is requested so an ad may be ready next time; the continue itself is not
                // held up.
                norleTia.Platform.PluginToolWrapper.singleton.HeyzapSDK_LoadInterstitialAd();
                SetUI();
                return true;
            }
        }


        /// <summary>
        /// Undoes what OnShow hid: closes this dialog, shows the joystick, control and minimap
        /// dialogs and restarts the scene music. A dead player is revived; a living one only gets
        /// Time.timeScale set back to 1.
        /// </summary>
        void SetUI()
        {
            norleTia.Audio.AudioManager.singleton.Play("button_effect");
            SetVisible(false);
            DlgJoyStick.singleton.SetVisible(true);
            DlgControl.singleton.SetVisible(true);
            DlgMiniMap.singleton.SetVisible(true);
            norleTia.Audio.AudioManager.singleton.PlayMusic("music_scene");
            if (PlayerRole.singleton.IsDead)
            {
                PlayerRole.singleton.Reborn();
            }
            else
            {
                Time.timeScale = 1;
            }
        }
    }
}
