/*
 * Builds and drives the end-of-round results dialog. When shown, it hides the replay recorder
 * dialog, shrinks two child panels and tweens them back to full size, and fills localized titles.
 * It then fills the local player's stats and a ranked list of top players with badges. The list
 * pass first computes the highest kill count and highest best score among the listed players, and
 * the later badge checks compare against those two shared fields. Play starts a new round with a
 * respawned local role, Quit and Close return to the main game state and may show a reward video
 * ad, and Rate opens a share list; in auto-test mode the dialog skips all display work and
 * triggers Play by itself.
 */
namespace Client.UI
{
    using global::norleTia.Audio;
    using global::norleTia.Platform;
    using Client.Common;
    using Client.Data.User;
    using Client.Game.LogicMoudle.ReplayKit;
    using Client.GameMain;
    using Client.Item;
    using Client.Player;
    using Client.Scene;
    using Client.UI.UICommon;
    using global::Common;
    using Config;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class DlgGameEnd : DlgBase<DlgGameEnd, DlgGameEndBehaviour>
    {
        public override string fileName
        {
            get
            {
                return "DlgGameEnd";
            }
        }

        public override uint Type
        {
            get
            {
                return (uint)UIType.Fixed;
            }
        }

        public override void Init()
        {
        }

        public override void Reset()
        {
        }

        protected override void OnShow()
        {
            base.OnShow();
            // In auto-test mode none of the labels or list rows are filled; the coroutine is
            // started on GameBehaviour's instance and ends by running the Play handler.
            if (GameBehaviour.Instance.autoTest)
            {
                GameBehaviour.Instance.StartCoroutine(this.AutoTest());
            }
            else
            {
                // Before the results are shown, the replay-kit dialog's coroutine is stopped and
                // that dialog hidden, and any running recording is ended with its delayed-show
                // call.
                DlgBase<DlgReplayKit, DlgReplayKitBehaviour>.singleton.StopCoroutine();
                DlgBase<DlgReplayKit, DlgReplayKitBehaviour>.singleton.SetVisible(false);
                if (Singleton<ReplayKitManager>.singleton.IsRecording)
                {
                    Singleton<ReplayKitManager>.singleton.StopAndDelayShowRecord();
                }
                // Any exception in the setup below is only logged, so a failure leaves the dialog
                // partly filled instead of stopping the show.
                try
                {
                    // reduceUI must run before the tween loop, because it fills m_clearBgobj and
                    // sets both panels to 0.01 scale; the loop then tweens each back to scale 1
                    // with the 0.3 argument, giving a pop-in.
                    this.reduceUI();
                    foreach (GameObject panel in this.m_clearBgobj)
                    {
                        UIManager.singleton.BeginTweenScale(panel, 0.3f, new Vector3(1f, 1f, 1f));
                    }
                    // The game-over title is looked up by numeric label id, while the other titles
                    // use description keys.
                    base.uiBehaviour.m_Label_GameOver.SetText(Singleton<LanguageManager>.singleton.GetLabelById(8));
                    base.uiBehaviour.m_Label_Home.SetText(Singleton<LanguageManager>.singleton.GetLabelByDesc("Home"));
                    base.uiBehaviour.m_Label_TitleHighScore.SetText(Singleton<LanguageManager>.singleton.GetLabelByDesc("HighScore"));
                    base.uiBehaviour.m_Label_TitleKill.SetText(Singleton<LanguageManager>.singleton.GetLabelByDesc("Kill"));
                    base.uiBehaviour.m_Label_TitleName.SetText(Singleton<LanguageManager>.singleton.GetLabelByDesc("Name"));
                    base.uiBehaviour.m_Label_TitleRank.SetText(Singleton<LanguageManager>.singleton.GetLabelByDesc("Ranking"));
                    base.uiBehaviour.m_Label_TitleScore.SetText(Singleton<LanguageManager>.singleton.GetLabelByDesc("SCORE"));
                    // Starting state: rank number shown and crown hidden; the refresh may swap
                    // them when the rank is 1 to 3.
                    base.uiBehaviour.m_Label_MyRank.SetVisible(true);
                    base.uiBehaviour.m_Sprite_MyCrown.SetVisible(false);
                    this.Refresh();
                    // The rank progress bar is set to empty after the refresh.
                    base.uiBehaviour.m_Progress_Rank.value = 0f;
                    Singleton<AudioManager>.singleton.PlayMusic("music_scene");
                }
                catch (Exception exception)
                {
                    Debug.Log(exception.ToString());
                }
            }
        }

        /// <summary>
        /// Yields until the end of the current frame, then runs the Play handler with a null
        /// sender; that handler never reads its argument.
        /// </summary>
        private IEnumerator AutoTest()
        {
            yield return new WaitForEndOfFrame();
            GameBehaviour.Instance.StopCoroutine(this.AutoTest());
            this.OnButtonRePlayClick(null);
        }

        /// <summary>
        /// Fills the local player's stats and the ranked list. roleRank starts at 100 and is stored
        /// on PlayerRole.Rank at the end, so whatever GetTopPointPlayer writes becomes the rank
        /// other code sees.
        /// </summary>
        protected override void OnRefresh()
        {
            base.OnRefresh();
            int roleRank = 100;
            base.uiBehaviour.m_Label_MyInfo.SetText(Singleton<PlayerRole>.singleton.Name);
            base.uiBehaviour.m_Label_MyScore.SetText(Singleton<PlayerRole>.singleton.Point.ToString());
            base.uiBehaviour.m_Label_Mykill.SetText(Singleton<PlayerRole>.singleton.KillCount.ToString());
            base.uiBehaviour.m_Label_MyHighScore.SetText(Singleton<PlayerRole>.singleton.HighestPoint.ToString());
            base.uiBehaviour.m_Sprite_nation.SetSprite(Singleton<PlayerRole>.singleton.PlayerBase.NationalName);
            // GetTopPointPlayer returns at most as many ids as the list has rows, and writes the
            // local player's rank into roleRank through the ref argument; 100 only stays if the call
            // leaves it unchanged.
            List<uint> topPointPlayer = Singleton<PlayerManager>.singleton.GetTopPointPlayer(base.uiBehaviour.m_List_Info.Count, ref roleRank);
            // Both maxima are taken over the listed top players only, not every player, and both
            // read topPointPlayer[0] first, so the list needs at least one id.
            this.CalculateKillMax(topPointPlayer);
            this.CalculateMaxHighScore(topPointPlayer);
            // Only one streak badge shows, chosen in the order pentakill, quadrakill, triplekill;
            // all three are hidden first so a badge from an earlier refresh does not stay visible.
            bool streakBadgeShown = false;
            base.uiBehaviour.m_My5kill_a.SetVisible(false);
            base.uiBehaviour.m_My4kill_a.SetVisible(false);
            base.uiBehaviour.m_My3kill_a.SetVisible(false);
            if (Singleton<PlayerRole>.singleton.PlayerBase.IsPentakill)
            {
                base.uiBehaviour.m_My5kill_a.SetVisible(true);
                streakBadgeShown = true;
            }
            else if (Singleton<PlayerRole>.singleton.PlayerBase.IsQuadrakill)
            {
                if (!streakBadgeShown)
                {
                    base.uiBehaviour.m_My4kill_a.SetVisible(true);
                    streakBadgeShown = true;
                }
            }
            else if (Singleton<PlayerRole>.singleton.PlayerBase.IsTriplekill && !streakBadgeShown)
            {
                base.uiBehaviour.m_My3kill_a.SetVisible(true);
            }
            if (Singleton<PlayerRole>.singleton.PlayerBase.Islegend)
            {
                base.uiBehaviour.m_legendary_a.SetVisible(true);
            }
            else
            {
                base.uiBehaviour.m_legendary_a.SetVisible(false);
            }
            // Compared with >=, so the local player gets the killer badge when tying or beating
            // the top listed count; with a listed max of 7, a local count of 7 or 9 shows it and 6
            // hides it.
            if (Singleton<PlayerRole>.singleton.KillCount >= this.m_maxkillcount)
            {
                base.uiBehaviour.m_Mykiller_a.SetVisible(true);
            }
            else
            {
                base.uiBehaviour.m_Mykiller_a.SetVisible(false);
            }
            // Uses >= as for the killer badge, so a local best above every listed best gets the
            // rich badge too.
            if (Singleton<PlayerRole>.singleton.HighestPoint >= this.m_maxHighScore)
            {
                base.uiBehaviour.m_Myrich_a.SetVisible(true);
            }
            else
            {
                base.uiBehaviour.m_Myrich_a.SetVisible(false);
            }
            // Each row shows the player at the same index in topPointPlayer, or is hidden when
            // fewer ids came back than there are rows; with 10 rows and 4 ids, rows 4 to 9 are
            // hidden.
            for (int i = 0; i < base.uiBehaviour.m_List_Info.Count; i++)
            {
                IXUIListItem listItem = base.uiBehaviour.m_List_Info.GetItemByIndex(i);
                if (i < topPointPlayer.Count)
                {
                    uint playerId = topPointPlayer[i];
                    PlayerBase player = Singleton<PlayerManager>.singleton.GetPlayer(playerId);
                    listItem.SetText("Label", player.Name);
                    listItem.SetText("Label_Score", player.Point.ToString());
                    listItem.SetText("kill", player.KillCount.ToString());
                    listItem.SetText("HighScore", player.HighestPoint.ToString());
                    // Under Simplified Chinese every row uses one fixed nation sprite instead of
                    // the player's own NationalName.
                    if (Singleton<LanguageManager>.singleton.configLanguage == SystemLanguage.ChineseSimplified)
                    {
                        listItem.SetSprite("Sprite_nation", "zhongguo");
                    }
                    else
                    {
                        listItem.SetSprite("Sprite_nation", player.NationalName);
                    }
                    IXUISprite killerBadge = listItem.GetUIObject("killer_a") as IXUISprite;
                    IXUISprite richBadge = listItem.GetUIObject("rich_a") as IXUISprite;
                    // A row gets the killer badge when its count equals the listed maximum and the
                    // local player has not beaten it; with a listed max of 7, a local count of 9
                    // hides it on every row, while a local 7 lets the tied row and the local badge
                    // both show.
                    if ((player.KillCount == this.m_maxkillcount) && (Singleton<PlayerRole>.singleton.KillCount <= this.m_maxkillcount))
                    {
                        killerBadge.SetVisible(true);
                    }
                    else
                    {
                        killerBadge.SetVisible(false);
                    }
                    // Several rows can show the rich badge when their best scores tie the maximum;
                    // unlike the killer badge, this check ignores the local player's best.
                    if (player.HighestPoint == this.m_maxHighScore)
                    {
                        richBadge.SetVisible(true);
                    }
                    else
                    {
                        richBadge.SetVisible(false);
                    }
                    // Same one-badge streak priority as the local player's badges, hidden first
                    // for the same reason.
                    IXUISprite tripleKillBadge = listItem.GetUIObject("3kill_a") as IXUISprite;
                    IXUISprite quadraKillBadge = listItem.GetUIObject("4kill_a") as IXUISprite;
                    IXUISprite pentaKillBadge = listItem.GetUIObject("5kill_a") as IXUISprite;
                    tripleKillBadge.SetVisible(false);
                    quadraKillBadge.SetVisible(false);
                    pentaKillBadge.SetVisible(false);
                    bool rowStreakBadgeShown = false;
                    if (player.IsPentakill)
                    {
                        pentaKillBadge.SetVisible(true);
                        rowStreakBadgeShown = true;
                    }
                    else if (player.IsQuadrakill)
                    {
                        if (!rowStreakBadgeShown)
                        {
                            quadraKillBadge.SetVisible(true);
                            rowStreakBadgeShown = true;
                        }
                    }
                    else if (player.IsTriplekill && !rowStreakBadgeShown)
                    {
                        tripleKillBadge.SetVisible(true);
                    }
                    IXUISprite legendBadge = listItem.GetUIObject("legendary_a") as IXUISprite;
                    if (player.Islegend)
                    {
                        legendBadge.SetVisible(true);
                    }
                    else
                    {
                        legendBadge.SetVisible(false);
                    }
                    listItem.SetVisible(true);
                    IXUILabel nameLabel = listItem.GetUIObject("Label") as IXUILabel;
                    IXUILabel scoreLabel = listItem.GetUIObject("Label_Score") as IXUILabel;
                    IXUILabel killLabel = listItem.GetUIObject("kill") as IXUILabel;
                    IXUILabel highScoreLabel = listItem.GetUIObject("HighScore") as IXUILabel;
                    // The row whose player has IsRole set gets a cyan-blue background tint.
                    if (player.IsRole)
                    {
                        IXUISprite rowBg = listItem.GetUIObject("Sprite_Bg") as IXUISprite;
                        rowBg.Color = new Color(0.157f, 0.784f, 0.917f);
                    }
                }
                else
                {
                    listItem.SetVisible(false);
                }
            }
            // The rank is written to PlayerRole.Rank as well as the label, so it is kept after
            // this dialog closes.
            base.uiBehaviour.m_Label_MyRank.SetText(roleRank.ToString());
            Singleton<PlayerRole>.singleton.Rank = roleRank;
            // Ranks 1 to 3 replace the number label with a crown sprite, one sprite name per rank;
            // any other value, including 0 or the untouched default 100, keeps the number and
            // hides the crown.
            if ((roleRank > 0) && (roleRank <= 3))
            {
                base.uiBehaviour.m_Label_MyRank.SetVisible(false);
                base.uiBehaviour.m_Sprite_MyCrown.SetVisible(true);
                switch (roleRank)
                {
                    case 1:
                        base.uiBehaviour.m_Sprite_MyCrown.SetSprite("jinpai");
                        break;

                    case 2:
                        base.uiBehaviour.m_Sprite_MyCrown.SetSprite("yinpai");
                        break;

                    case 3:
                        base.uiBehaviour.m_Sprite_MyCrown.SetSprite("tongpai");
                        break;
                }
            }
            else
            {
                base.uiBehaviour.m_Sprite_MyCrown.SetVisible(false);
            }
        }

        public override void RegisterEvent()
        {
            // Close and Quit share one handler, so both lead back to the main state with the same
            // ad check.
            base.uiBehaviour.m_Button_Play.RegisterClickEventHandler(OnButtonRePlayClick);
            base.uiBehaviour.m_Button_Quit.RegisterClickEventHandler(OnButtonQuitClick);
            base.uiBehaviour.m_Button_Rate.RegisterClickEventHandler(OnButtonRateClick);
            base.uiBehaviour.m_Button_Close.RegisterClickEventHandler(OnButtonQuitClick);
        }

        /// <summary>
        /// Starts a new round in place: the role is reborn, the in-game HUD dialogs are shown
        /// again, all players and items are deleted, and only then is the local role born with a
        /// random type and the round started with the configured game time.
        /// </summary>
        private bool OnButtonRePlayClick(IXUIObject uiObject)
        {
            Singleton<PlayerRole>.singleton.Reborn();
            DlgBase<DlgContinue, DlgContinueBehaviour>.singleton.SetVisible(false);
            DlgBase<DlgBattleInfo, DlgBattleInfoBehaviour>.singleton.SetVisible(true);
            DlgBase<DlgControl, DlgControlBehaviour>.singleton.SetVisible(true);
            DlgBase<DlgJoyStick, DlgJoyStickBehaviour>.singleton.SetVisible(true);
            DlgBase<DlgMiniMap, DlgMiniMapBehaviour>.singleton.SetVisible(true);
            DlgBase<DlgKillShow, DlgKillShowBehaviour>.singleton.SetVisible(true);
            Singleton<PlayerManager>.singleton.DeleteAll();
            Singleton<ItemManager>.singleton.DeleteAll();
            // Random.Range with int bounds leaves out the upper bound, so the player type id is 1, 2
            // or 3.
            int playerTypeId = UnityEngine.Random.Range(1, 4);
            Singleton<PlayerRole>.singleton.Born(playerTypeId);
            Singleton<PlayerRole>.singleton.GameStart(Singleton<ConfigManager>.singleton.MyConfigData.GameTime);
            // This dialog hides and unloads itself after the new round has started; the analytics
            // events follow, with a scene-specific event only for the two battle levels and none
            // for any other scene.
            this.SetVisible(false);
            base.UnLoad();
            Singleton<PluginToolWrapper>.singleton.ToggleUMEventInFirst("SHOW_again_btn", "SHOW_again_btn");
            if (Singleton<GameSceneManager>.singleton.SceneIndex == (int)EnumScene.BattleLevel1)
            {
                Singleton<PluginToolWrapper>.singleton.ToggleUMEvent("NL_again");
            }
            else if (Singleton<GameSceneManager>.singleton.SceneIndex == (int)EnumScene.BattleLevel2)
            {
                Singleton<PluginToolWrapper>.singleton.ToggleUMEvent("HL_again");
            }
            return true;
        }

        private bool OnButtonQuitClick(IXUIObject uiObject)
        {
            // The dialog is hidden and unloaded before the state change to the main game state.
            this.SetVisible(false);
            base.UnLoad();
            GameStateMachine.GetInstance().ChangeState(EnumStateType.GameStateMain);
            // The ad only shows when the SDK reports a video ready and UserBaseData allows a
            // GameEnd video; no success handler is set, and the local time is saved against
            // GameEnd for later CanShowRewardVieo checks.
            if (Singleton<PluginToolWrapper>.singleton.HeyzapSDK_IsRewardVideoAdReady() && Singleton<UserBaseData>.singleton.CanShowRewardVieo(RewardVideoType.GameEnd))
            {
                Singleton<PluginToolWrapper>.singleton.RegisterHeyzapSDKWatchRewardVideoAdSuccessCallBack(null);
                Singleton<PluginToolWrapper>.singleton.HeyzapSDK_ShowRewardVideoAd();
                Singleton<UserBaseData>.singleton.SetLastRewardVideoTime(RewardVideoType.GameEnd, Singleton<UserBaseData>.singleton.GetLocalTime());
            }
            return true;
        }

        /// <summary>
        /// Despite its name, the Rate button only opens the share platform list.
        /// </summary>
        private bool OnButtonRateClick(IXUIObject uiObject)
        {
            Singleton<PluginToolWrapper>.singleton.ShowSharePlatformList();
            return true;
        }

        /// <summary>
        /// Collects the dialog root's children at indexes 1 and 2 as the panels to animate and
        /// shrinks each to 0.01 on x and y, keeping z at 1. The list is cleared instead of replaced
        /// on later shows, so it holds just these two; the root needs at least three children or
        /// GetChild throws.
        /// </summary>
        private void reduceUI()
        {
            if (this.m_clearBgobj == null)
            {
                this.m_clearBgobj = new List<GameObject>();
            }
            else
            {
                this.m_clearBgobj.Clear();
            }
            this.m_clearBgobj.Add(base.uiBehaviour.gameObject.transform.GetChild(1).gameObject);
            this.m_clearBgobj.Add(base.uiBehaviour.gameObject.transform.GetChild(2).gameObject);
            foreach (GameObject panel in this.m_clearBgobj)
            {
                panel.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
            }
        }

        /// <summary>
        /// Finds the largest KillCount among the given ids by starting from the first id's count
        /// and keeping any larger one; with counts 3, 7 and 5 the result is 7. Index 0 is read
        /// first, so the list must not be empty.
        /// </summary>
        private void CalculateKillMax(List<uint> listPlayerId)
        {
            this.m_maxHighScore = 0;
            uint killCount = Singleton<PlayerManager>.singleton.GetPlayer(listPlayerId[0]).KillCount;
            foreach (uint playerId in listPlayerId)
            {
                if (Singleton<PlayerManager>.singleton.GetPlayer(playerId).KillCount > killCount)
                {
                    killCount = Singleton<PlayerManager>.singleton.GetPlayer(playerId).KillCount;
                }
            }
            this.m_maxkillcount = killCount;
            Debug.Log("maxkillcount:" + this.m_maxkillcount);
        }

        /// <summary>
        /// Same scan as the kill maximum but over HighestPoint; with best scores 120, 90 and 300 it
        /// stores 300, and an empty list fails at index 0.
        /// </summary>
        private void CalculateMaxHighScore(List<uint> listPlayerId)
        {
            this.m_maxHighScore = 0;
            int highestPoint = Singleton<PlayerManager>.singleton.GetPlayer(listPlayerId[0]).HighestPoint;
            foreach (uint playerId in listPlayerId)
            {
                if (Singleton<PlayerManager>.singleton.GetPlayer(playerId).HighestPoint > highestPoint)
                {
                    highestPoint = Singleton<PlayerManager>.singleton.GetPlayer(playerId).HighestPoint;
                }
            }
            this.m_maxHighScore = highestPoint;
            Debug.Log("maxHighScore" + this.m_maxHighScore);
        }

        /// <summary>
        /// Maxima from the latest refresh, compared against by the badge checks in OnRefresh.
        /// </summary>
        private uint m_maxkillcount = 0;
        private int m_maxHighScore = 0;
        private Color colorOrange = new Color(1f, 0.43529412f, 0f);
        private Color color = new Color(1f, 1f, 1f);
        private Color colorBrown = new Color(0.44313726f, 0.11764706f, 0.15686275f);
        /// <summary>
        /// Stays null until the first show fills it in reduceUI.
        /// </summary>
        private List<GameObject> m_clearBgobj = null;
    }
}
