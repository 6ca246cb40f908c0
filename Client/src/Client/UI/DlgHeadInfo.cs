/*
 * Draws a floating head plate for every player the PlayerManager reports, keyed by player id in
 * m_dicPlayerHeadInfo. OnRefresh runs on show and brings that map into line with the current
 * player ids: it makes a list row for each new id and deletes rows whose ids are gone. Each frame,
 * Update moves every row above its player through Translate, then re-runs UpdateHeadInfoVisible
 * for visibility, the proximity mark and the side colours. Name, level, flag and level bar are
 * written only by Refresh, which runs once for each new row and again whenever an outside caller
 * invokes it.
 */
using UnityEngine;
using Client;
using Client.UI.UICommon;
using System.Collections.Generic;
using Utility.Export;
using System.Linq;
using System;
using Config;
using Client.Player;
using Client.BattleTip;
using Client.GameMain;

namespace Client.UI
{
    public class DlgHeadInfo : DlgBase<DlgHeadInfo, DlgHeadInfoBehaviour>
    {
        public override string fileName
        {
            get
            {
                return @"DlgHeadInfo";
            }
        }

        /// <summary>
        /// Pairs a player id with its list row. It keeps the id rather than the player, so Player
        /// asks PlayerManager again on every read and returns whatever it holds for that id at that
        /// moment.
        /// </summary>
        public class HeadInfoEntity
        {
            private IXUIListItem m_uiHeadInfoItem;

            private uint m_unPlayerId;

            /// <summary>
            /// Tags the row with the player's Id. The player is dereferenced here, so if GetPlayer
            /// yields null the constructor throws, and the catch in OnRefresh then deletes the row.
            /// </summary>
            public HeadInfoEntity(uint unPlayerId, IXUIListItem uiHeadInfo)
            {
                m_unPlayerId = unPlayerId;
                m_uiHeadInfoItem = uiHeadInfo;

                PlayerBase player = PlayerManager.singleton.GetPlayer(unPlayerId);

                uiHeadInfo.id = player.Id;
            }

            public IXUIListItem HeadInfoItem
            {
                get
                {
                    return m_uiHeadInfoItem;
                }
            }

            public PlayerBase Player
            {
                get
                {
                    return PlayerManager.singleton.GetPlayer(m_unPlayerId);
                }
            }
        }

        /// <summary>
        /// Maps player id to its plate. A key is added only after its row and entity exist, and it
        /// is dropped in the same step that deletes its row.
        /// </summary>
        private Dictionary<uint, HeadInfoEntity> m_dicPlayerHeadInfo = new Dictionary<uint, HeadInfoEntity>();

        private IXLog m_log = XLog.GetLog<DlgHeadInfo>();


        #region override

        public override void Init()
        {
            uiBehaviour.m_List_HeadInfo.Clear();
        }

        public override void RegisterEvent()
        {
        }
        
        public override void Reset()
        {
        }

        protected override void OnShow()
        {
            base.OnShow();
            OnRefresh();
        }

        /// <summary>
        /// Adds rows for new players and deletes rows for players no longer reported; existing rows
        /// are left untouched here.
        /// </summary>
        protected override void OnRefresh()
        {
            base.OnRefresh();
                        
            List<uint> allPlayers = PlayerManager.singleton.GetAllPlayerId();
            //Remove
            List<uint> removelist = Enumerable.ToList(m_dicPlayerHeadInfo.Keys);            
            // removelist starts as every tracked id and loses each id still reported, so what
            // remains is stale. Example: tracked {1,2,3} and reported {2,3,4} leaves {1} to
            // delete, and a row is created for 4.
            for (int i = 0; i < allPlayers.Count; i++)
            {
                uint id = allPlayers[i];
                removelist.Remove(id);
                if (!m_dicPlayerHeadInfo.ContainsKey(id))
                {
                    IXUIListItem item = null;
                    try
                    {
                        item = uiBehaviour.m_List_HeadInfo.AddListItem();
                        HeadInfoEntity headInfo = new HeadInfoEntity(id, item);                        
                        // Add must come before Translate and Refresh, because Refresh finds the
                        // entity through the map. If either later call throws, the entry is
                        // already there, so the catch keeps the row.
                        m_dicPlayerHeadInfo.Add(id, headInfo);
                        // Places the row at once instead of waiting for Update; with bSmooth it
                        // still moves only 60% of the way from where AddListItem put it.
                        Translate(headInfo.Player, item, true);
                        Refresh(headInfo.Player);
                    }
                    catch (Exception e)
                    {
                        m_log.Fatal(e.ToString());
                        // A row whose plate was not made goes; the next refresh adds a new one.
                        if (null != item && !m_dicPlayerHeadInfo.ContainsKey(id))
                            uiBehaviour.m_List_HeadInfo.DelItem(item);
                    }
                }
            }

            for (int j = 0; j < removelist.Count; j++)
            {
                uint id = removelist[j];
                HeadInfoEntity headinfo = null;
                if (m_dicPlayerHeadInfo.TryGetValue(id, out headinfo))
                {
                    if (headinfo != null)
                    {
                        // The row leaves the list in the same step its key leaves the map, so the
                        // two never drift apart.
                        uiBehaviour.m_List_HeadInfo.DelItem(headinfo.HeadInfoItem);
                        m_dicPlayerHeadInfo.Remove(id);
                    }
                }
            }            
        }

        protected override void OnUnLoad()
        {
            // Map and list are cleared together so no entity outlives its row.
            m_dicPlayerHeadInfo.Clear();
            uiBehaviour.m_List_HeadInfo.Clear();
        }


        /// <summary>
        /// Each side has a darker background colour and a lighter level-bar colour, given as 0–255
        /// channel values scaled to Unity's 0–1 range.
        /// </summary>
        private Color colorBlueLight = new Color(71f / 255, 134f / 255, 1f, 1f);
        private Color colorBlue = new Color(34f / 255, 80f / 255, 1f, 1f);

        private Color colorRedLight = new Color(205f / 255, 65f / 255, 94f / 255, 1f);
        private Color colorRed = new Color(115f / 255, 27f / 255, 49f / 255, 1f);

        private Color colorGreenLight = new Color(91f / 255, 217f / 255, 71f / 255, 1f);
        private Color colorGreen = new Color(39f / 255, 115f / 255, 24f / 255, 1f);
        /// <summary>
        /// Sets the plate's visibility, then the Level_Mark sprite and the side colours, both
        /// driven by GetFightResult of the local role against this player.
        /// </summary>
        public void UpdateHeadInfoVisible(HeadInfoEntity headInfo, PlayerBase player)
        {
            if (player == null) return;
            {
                // While the local role is dead every plate stays hidden, as Translate set it.
                if (!player.IsVisible() || player.IsDead || PlayerRole.singleton.PlayerBase.IsDead)
                {
                    headInfo.HeadInfoItem.SetVisible(false);
                }
                else
                {
                    headInfo.HeadInfoItem.SetVisible(true);
                }
            }

            //"Level_Mark"
            int preFightResult = PlayerRole.singleton.PlayerBase.GetFightResult(player);

            IXUISprite markSprite = headInfo.HeadInfoItem.GetUIObject(@"Level_Mark") as IXUISprite;
            if (markSprite != null)
            {
                if (false == player.IsRole)
                {
                    ITweenHelper helper = markSprite.CachedGameObject.GetComponent<ITweenHelper>();
                    if (null != helper && false == helper.IsError())
                    {
                        // The mark and its tween run only for another player whose result is -1
                        // and who stands within 6 world units of the local role: at 5.9 units it
                        // shows, at 6.0 it hides. A missing or erroring tween helper leaves the
                        // mark as it was.
                        if (preFightResult == -1)
                        {
                            if (Vector3.Distance(player.Pos, PlayerRole.singleton.PlayerBase.Pos) < 6.0f)
                            {
                                helper.SetEnable(true);
                                markSprite.SetVisible(true);
                            }
                            else
                            {
                                helper.SetEnable(false);
                                markSprite.SetVisible(false);
                            }
                        }
                        else
                        {
                            helper.SetEnable(false);
                            markSprite.SetVisible(false);
                        }
                    }
                }
                else
                {
                    markSprite.SetVisible(false);
                }
            }

            //ID
            IXUILabel idLabel = headInfo.HeadInfoItem.GetUIObject(@"Label_ID") as IXUILabel;
            IXUISprite natSprite = headInfo.HeadInfoItem.GetUIObject(@"Level_National") as IXUISprite;
            IXUISprite bgSprite = headInfo.HeadInfoItem.GetUIObject(@"Level_bg") as IXUISprite;
            IXUISprite levelSprite = headInfo.HeadInfoItem.GetUIObject(@"Level_ProgressBG") as IXUISprite;

            // Without the ID label or the flag sprite, the colours are left unchanged.
            if (idLabel == null || natSprite == null)
            {
                return;
            }

            // Colour choice, first match wins: the local role is blue, then result -1 is red, 0 is
            // blue and 1 is green. Any other result keeps the row's previous colours.
            if (player.IsRole == true)
            {
                //自己
                bgSprite.Color = colorBlue;
                levelSprite.Color = colorBlueLight;
                return;
            }

            if (preFightResult == -1)
            {
                //红方
                bgSprite.Color = colorRed;
                levelSprite.Color = colorRedLight;
                return;
            }

            if (preFightResult == 0)
            {
                //蓝方                
                bgSprite.Color = colorBlue;
                levelSprite.Color = colorBlueLight;
                return;
            }
            if (preFightResult == 1)
            {
                //绿方
                bgSprite.Color = colorGreen;
                levelSprite.Color = colorGreenLight;
                return;
            }
        }

        public void Refresh(PlayerBase player)
        {
            // Does nothing for a null player or one without a tracked plate, so it can be called
            // for any player.
            if (player == null) return;
            HeadInfoEntity headInfo = null;

            if (!m_dicPlayerHeadInfo.TryGetValue(player.Id, out headInfo))
            {
                return;
            }

            if(headInfo == null)           
            {
                return;
            }

            if (headInfo.HeadInfoItem != null)
            {
                //更新大红大蓝
                UpdateHeadInfoVisible(headInfo, player);

                IXUISprite markSprite = headInfo.HeadInfoItem.GetUIObject(@"Level_Mark") as IXUISprite;
                IXUILabel idLabel = headInfo.HeadInfoItem.GetUIObject(@"Label_ID") as IXUILabel;
                IXUISprite natSprite = headInfo.HeadInfoItem.GetUIObject(@"Level_National") as IXUISprite;
                // An empty NationalName hides the flag. Otherwise the sprite depends on the
                // configured language: a fixed sprite name under Simplified Chinese, the player's
                // own NationalName for any other language.
                if (headInfo.Player.NationalName.Equals(""))
                {
                    natSprite.SetVisible(false);
                }
                else
                {
                    Debug.Log("xxxxxxxxxNationalName" + headInfo.Player.NationalName);
                    if (LanguageManager.singleton.configLanguage == SystemLanguage.ChineseSimplified)
                    {
                        natSprite.SetSprite("zhongguo");
                    }
                    else
                    {
                        natSprite.SetSprite(headInfo.Player.NationalName);
                    }
                }
                idLabel.SetText(player.Name);
                headInfo.HeadInfoItem.SetText("Label_Level", player.Level.ToString());
                // The flag sits to the right of the name. Its x is the label's relative width
                // minus 10, its y is kept and its z is zeroed, so a longer name pushes the flag
                // further out.
                float width = idLabel.RelativeSize.x;
                natSprite.CachedTransform.localPosition = new Vector3(width - 10.0f, natSprite.CachedTransform.localPosition.y, 0.0f);

                // Only the local role's plate gets a level-progress fill; other rows keep whatever
                // fill they had.
                if (player.IsRole)
                {
                    IXUISprite levelPgSpr = headInfo.HeadInfoItem.GetUIObject(@"Level_Progress") as IXUISprite;
                    //"Level_Progress"
                    levelPgSpr.SetFillAmount(player.LevelProgress);
                }
            }
        }

        /// <summary>
        /// The anchor is the player's moving position raised by Height plus 1.5 units. The main
        /// camera takes it to screen space, it is lifted HeadUIHeight pixels, and the UI camera
        /// takes it back into UI world space.
        /// </summary>
        private void Translate(PlayerBase player, IXUIListItem uiListItem, bool bSmooth)
        {
            if (player == null)
            {
                return;
            }
            if (null == uiListItem)
            {
                return;
            }

            IXUIListItem uiListItemHeadInfo = uiListItem;
            if (null == uiListItemHeadInfo)
            {
                XLog.Log.Debug("null == uiListItemHeadInfo");
                return;
            }

            Vector3 posPlayer = player.MovingPos;

            posPlayer.y += player.Height + 1.5f;
            Vector3 posScreenPlayer = Camera.main.WorldToScreenPoint(posPlayer);
            Vector3 posWorldPlayer = UIManager.singleton.UICamera.ScreenToWorldPoint(posScreenPlayer + new Vector3(0, player.HeadUIHeight, 0));


            Vector3 posHeadInfoCur = uiListItemHeadInfo.CachedGameObject.transform.position;
            // With bSmooth, each call covers 60% of the remaining gap, so a 10-unit gap shrinks to
            // 4 after one call and 1.6 after two.
            Vector3 posNew = (bSmooth ? Vector3.Lerp(posHeadInfoCur, posWorldPlayer, 0.6f) : posWorldPlayer);
            // Note it is tricky when set to position out of hierarchy, so set the  localPosition here
            uiListItemHeadInfo.CachedTransform.position = posNew;
            // Position is written first, then z alone is overwritten in local space with the
            // target's z divided by 100.
            Vector3 localPosition = uiListItemHeadInfo.CachedTransform.localPosition;
            localPosition.z = posWorldPlayer.z / 100;
            uiListItemHeadInfo.CachedTransform.localPosition = localPosition;

            // Shows the row whenever the local role is alive, regardless of this player's own
            // state.
            if (PlayerRole.singleton.PlayerBase.IsDead)
            {
                uiListItem.SetVisible(false);
            }
            else
            {
                uiListItem.SetVisible(true);
            }
        }
        
        public override void Update()
        {
            // Skipped until the dialog is prepared and visible. Translate must run before
            // UpdateHeadInfoVisible: Translate shows every row, and only the later call hides rows
            // for invisible or dead players.
            if (!Prepared || !IsVisible())
            {
                return;
            }
            // A row whose player lookup gives null is neither moved nor changed, since both calls
            // return early on null.
            foreach (HeadInfoEntity headInfo in m_dicPlayerHeadInfo.Values)
            {
                Translate(headInfo.Player, headInfo.HeadInfoItem, true);

                UpdateHeadInfoVisible(headInfo, headInfo.Player);
            }
        }
        #endregion

    }
}
