/*
 * Runs the in-match HUD: the player's own name, score, kill count and rank, a leaderboard of
 * top-scoring players, and a match timer. OnShow resets and tweens the background frame into
 * place, hides the timer on Battle maps and calls Update at once. Update does nothing once the
 * game is over and otherwise redraws at most once per second, filling rows from PlayerManager's
 * ranking and styling medals, colors and death marks. FixedUpdate drives the timer text, plus its
 * last-ten-seconds tween and sound, on non-Battle maps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;
using Client.GameMain;
using Client.Data;
using Client.UI.UICommon;
using norleTia.Audio;
using Utility;
using Utility.Export;
using Client;
using Client.PathFinding;
using Client.Player;

namespace Client.UI
{
    /// <summary>
    /// 战场显示
    /// </summary>
    public class DlgBattleInfo : UICommon.DlgBase<DlgBattleInfo, DlgBattleInfoBehaviour>
    {
        #region properties

        public override string fileName
        {
            get { return "DlgBattleInfo"; }
        }

        #endregion
        #region interface

        //tween helper
        private ITweenHelper m_gameTimeTweenScale;
        private ITweenHelper m_gameTimeTweenColor;

        public override void Init()
        {
            // The timer label's game object must carry at least two ITweenHelper components; index
            // 0 is used as the scale tween and index 1 as the color tween, so their component
            // order matters.
            m_gameTimeTweenScale = uiBehaviour.m_Label_TimeCount.CachedGameObject.GetComponents<ITweenHelper>()[0];
            m_gameTimeTweenColor = uiBehaviour.m_Label_TimeCount.CachedGameObject.GetComponents<ITweenHelper>()[1];
        }

        public override void Reset()
        {
            //V1: no need to save state
        }

        protected override void OnShow()
        {
            base.OnShow();

            uiBehaviour.m_Label_KillTitle.SetText(LanguageManager.singleton.GetLabelById( 12 ));

            {
                // The background frame is found by a fixed child path three levels down, so
                // changing the prefab hierarchy changes which object is moved.
                GameObject background = uiBehaviour.gameObject.transform.GetChild(0).GetChild(0).GetChild(0).gameObject;
                if (background != null)
                {
                    //重置背景框的初始位置
                    background.transform.localPosition = new Vector3(-71, -71+212, 0);
                    UIManager.singleton.BeginTweenPosition(background, 1f, new Vector3(-71, -108, 0));
                }
            }

            if (DlgGameStart.singleton.CurrentLevelChoose == (uint)MapType.Battle) //战斗地图将倒计时设置为false
            {
                uiBehaviour.m_Label_TimeCount.CachedGameObject.SetActive(false);
            }else
            {
                uiBehaviour.m_Label_TimeCount.CachedGameObject.SetActive(true);
            }

            // This refresh still goes through Update's one-second throttle and game-over check, so
            // it may draw nothing.
            Update();
        }

        public override void RegisterEvent()
        {
            uiBehaviour.m_Button_Setting.RegisterClickEventHandler(OnButtonSettingClick);
        }

        public override void Update()
        {
            if (PlayerRole.singleton.IsGameOver)
                return;
            base.Update();
            //刷新显示
            if (Time.time - m_fLastUpdateTime < 1)
            {
                return;
            }
            m_fLastUpdateTime = Time.time;
            // 100 is the starting value passed by ref to GetTopPointPlayer; whatever it holds
            // after that call is shown as the player's rank.
            int roleRank = 100;
            //update my info
            uiBehaviour.m_Label_MyInfo.SetText(PlayerRole.singleton.Name);
            uiBehaviour.m_Label_MyScore.SetText(PlayerRole.singleton.Point.ToString());
            uiBehaviour.m_Label_KillCount.SetText(PlayerRole.singleton.KillCount.ToString());


            //获取前几名
            List<UInt32> lstRolesId = PlayerManager.singleton.GetTopPointPlayer(uiBehaviour.m_List_Info.Count, ref roleRank);
            //更新列表
            for (int i = 0; i < uiBehaviour.m_List_Info.Count; i++)
            {
                IXUIListItem uiListItem = uiBehaviour.m_List_Info.GetItemByIndex(i);
                if (i < lstRolesId.Count)
                {
                    uint roleId = lstRolesId[i];
                    PlayerBase player = PlayerManager.singleton.GetPlayer(roleId);
                    uiListItem.SetText("Label", player.Name);
                    uiListItem.SetText("Label_Score", player.Point.ToString());
                    uiListItem.SetVisible(true);

                    //排名
                    IXUILabel rankLabel = uiListItem.GetUIObject("Label_Score_Rank") as IXUILabel;
                    IXUISprite Sprite_Medal = uiListItem.GetUIObject("Sprite_Medal") as IXUISprite;
                    IXUILabel DeathMark = uiListItem.GetUIObject("DeathMark") as IXUILabel;

                    //排名符号
                    if (Sprite_Medal != null)
                    {
                        // The first three rows get the sprites jinpai, yinpai and tongpai and a
                        // fixed x of -95; y is kept.
                        if (i == 0)
                        {
                            Sprite_Medal.SetVisible(true);
                            Sprite_Medal.SetSprite("jinpai");
                            Sprite_Medal.CachedTransform.localPosition = new Vector3(-95, Sprite_Medal.CachedTransform.localPosition.y, 0);
                        }
                        else if (i == 1)
                        {
                            Sprite_Medal.SetVisible(true);
                            Sprite_Medal.SetSprite("yinpai");
                            Sprite_Medal.CachedTransform.localPosition = new Vector3(-95, Sprite_Medal.CachedTransform.localPosition.y, 0);
                        }
                        else if (i == 2)
                        {
                            Sprite_Medal.SetVisible(true);
                            Sprite_Medal.SetSprite("tongpai");
                            Sprite_Medal.CachedTransform.localPosition = new Vector3(-95, Sprite_Medal.CachedTransform.localPosition.y, 0);
                        }

                        // The enemy sprite overrides any medal; a non-enemy row from index 3 on
                        // hides the medal and shows the rank label instead, while an enemy row
                        // leaves the rank label's visibility unchanged.
                        if (player.Id == PlayerRole.singleton.PlayerBase.EnemiesId)
                        {
                            Sprite_Medal.SetVisible(true);
                            Sprite_Medal.SetSprite("enemy");
                        }
                        else
                        {
                            if (i >= 3)
                            {
                                Sprite_Medal.SetVisible(false);
                                rankLabel.SetVisible(true);
                            }
                        }
                    }
                    //真人高亮
                    if (player.IsRole)
                    {
                        DeathMark.SetVisible(false);
                        IXUILabel Label = uiListItem.GetUIObject("Label") as IXUILabel;
                        Label.Color = colorBlue;
                        if (i >= 3)
                        {
                            rankLabel.Color = colorBlue;
                        }
                        IXUILabel scoreLabel = uiListItem.GetUIObject("Label_Score") as IXUILabel;
                        scoreLabel.Color = colorBlue;
                    }
                    else
                    {
                        Color tcolor = colorDark;
                        // On Battle maps a non-role player whose DeathCount has reached MaxLife is
                        // drawn gray and marked dead; all other non-role rows use colorDark.
                        if (DlgGameStart.singleton.CurrentLevelChoose == (uint)MapType.Battle && player.DeathCount >= Client.Data.GameConfig.BattleConfig.MaxLife)
                        {
                            tcolor = Color.gray;
                            DeathMark.SetVisible(true);
                        }
                        else
                        {
                            DeathMark.SetVisible(false);
                        }
                        //Label Color
                        IXUILabel Label = uiListItem.GetUIObject("Label") as IXUILabel;
                        Label.Color = tcolor;
                        if (i >= 3)
                        {
                            rankLabel.Color = tcolor;
                        }
                        IXUILabel scoreLabel = uiListItem.GetUIObject("Label_Score") as IXUILabel;
                        scoreLabel.Color = tcolor;
                    }
                }
                else
                {
                    uiListItem.SetVisible(false);
                }
            }
            uiBehaviour.m_Label_MyRank.SetText(roleRank.ToString());
        }
        /// <summary>
        /// m_fCountMusicTime accumulates fixed-step time between countdown beeps; m_fLastUpdateTime
        /// is the Time.time of the last redraw.
        /// </summary>
        float m_fCountMusicTime = 0;
        float m_fLastUpdateTime = 0;

        public override void FixedUpdate()
        {
            if (DlgGameStart.singleton.CurrentLevelChoose != (uint)MapType.Battle)
            {
                // MatchTime is passed as a whole number of seconds to the timer formatter.
                RefreshGameTimeTween(PlayerRole.singleton.MatchTime);
            }
        }

        private Color colorOrange = new Color(1, 111 / 255.0f, 0, 1);
        private Color colorWhite = new Color(1, 1, 1, 1);
        private int m_nCountTime = 300;

        #endregion
        /// <summary>
        /// Refresh earchtimer and tween
        /// </summary>
        private void RefreshGameTimeTween(int gameTime)
        {
            if (m_gameTimeTweenScale != null && m_gameTimeTweenColor != null)
            {
                // From 10 down to 1 seconds, each time the accumulated fixed time reaches one
                // second both tweens are enabled and replayed and the "10second" sound plays, then
                // the counter resets; at 0 or above 10 the tweens are disabled and the counter
                // cleared.
                if (gameTime <= 10 && gameTime > 0)
                {
                    m_fCountMusicTime += Time.fixedDeltaTime;
                    if (m_fCountMusicTime >= 1)
                    {
                        m_gameTimeTweenScale.SetEnable(true);
                        m_gameTimeTweenColor.SetEnable(true);
                        m_gameTimeTweenScale.Play(true);
                        m_gameTimeTweenColor.Play(true);
                        norleTia.Audio.AudioManager.singleton.Play("10second");
                        m_fCountMusicTime = 0;
                    }
                }
                else
                {
                    m_gameTimeTweenScale.SetEnable(false);
                    m_gameTimeTweenColor.SetEnable(false);
                    m_fCountMusicTime = 0;
                }
                // With the color tween off, the label is set back to colorDark so it does not keep
                // a tweened color.
                if (m_gameTimeTweenColor.IsEnable() == false)
                {
                    uiBehaviour.m_Label_TimeCount.Color = colorDark;
                }
            }

            // Shows minutes:seconds with seconds zero-padded, e.g. 65 gives "1:05";
            // TimeSpan.Minutes is only the minutes component, so 3600 seconds shows "0:00".
            TimeSpan ss = new System.TimeSpan(0, 0, gameTime);
            if (ss.Seconds < 10)
                uiBehaviour.m_Label_TimeCount.SetText(ss.Minutes + ":0" + ss.Seconds);
            else
                uiBehaviour.m_Label_TimeCount.SetText(ss.Minutes + ":" + ss.Seconds);
        }

        /// <summary>
        ///Set kill number text
        /// </summary>
        /// <param name="killShowInfo">Text</param>
        public void SetKillShowInfo(string killShowInfo)
        {
            // This text goes into the timer label, which FixedUpdate overwrites every fixed step
            // on non-Battle maps.
            uiBehaviour.m_Label_TimeCount.SetText(killShowInfo);
        }

        #region event handler
        private Color colorDark = new Color(0.353f, 0.353f, 0.4f, 1);
        private Color colorBlue = new Color(0.262f, 0.549f, 1f, 1);
        
        private bool OnButtonSettingClick(IXUIObject uiObject)
        {
            // The settings button opens DlgContinue and reports the click as handled.
            DlgContinue.singleton.SetVisible(true);
            return true;
        }
        #endregion
        private IXLog m_log = XLog.GetLog<DlgBattleInfo>();
    }
}
