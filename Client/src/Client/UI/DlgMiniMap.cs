/*
 * Keeps one minimap list row for each player id reported by PlayerManager, keyed by id in
 * m_dicPlayerInfo. OnShow runs OnRefresh, which adds rows for new ids and deletes rows for ids no
 * longer reported; each new row is placed and styled at once through Translate and Refresh. While
 * the dialog is prepared and visible, every Update moves each row to its player's world position
 * and hides it when the player is invisible or dead. Refresh picks each marker's sprite and scale
 * from the role's fight result, the top-score player and the role's enemy; refreshing the role
 * redraws every other marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Client.GameMain;
using Client.Player;
using Client.UI.UICommon;
using Common;
using Config;
using UnityEngine;
using Utility.Export;
namespace Client.UI
{
    public class DlgMiniMap
        : DlgBase<DlgMiniMap, DlgMiniMapBehaviour>
    {
        #region 成员
        /// <summary>
        /// Player id to its row. A key here means a row exists in m_List_Info, and OnRefresh
        /// compares these keys against PlayerManager's current ids.
        /// </summary>
        private Dictionary<uint, MiniMapInfoEntity> m_dicPlayerInfo = new Dictionary<uint, MiniMapInfoEntity>();
        /// <summary>
        /// 记录日志的实例
        /// </summary>
        private IXLog m_log = XLog.GetLog<DlgHeadInfo>();
        #endregion

        #region UnityUIEx工具函数
        /// <summary>
        /// Ties one list row to a player id. Player looks the player up again on every read, so it
        /// gives whatever PlayerManager holds now; callers check it for null.
        /// </summary>
        public class MiniMapInfoEntity
        {
            private IXUIListItem m_uiPlayerInfoItem;
            private uint m_unPlayerId;

            public MiniMapInfoEntity(uint unPlayerId, IXUIListItem uiPlayerInfo)
            {
                m_unPlayerId = unPlayerId;
                m_uiPlayerInfoItem = uiPlayerInfo;
                // If this lookup or anything after it in OnRefresh throws, the catch there deletes
                // the half-made row, so no row is left without an entry.
                var player = Singleton<PlayerManager>.singleton.GetPlayer(unPlayerId);
                uiPlayerInfo.id = player.Id;
            }

            public IXUIListItem PlayerInfoItem
            {
                get { return m_uiPlayerInfoItem; }
            }

            public PlayerBase Player
            {
                get
                {
                    return Singleton<PlayerManager>.singleton.GetPlayer(m_unPlayerId);
                }
            }
        }
        #endregion

        #region 覆盖函数
        /// <summary>
        /// 资源名，不包括路径
        /// </summary>
        public override string fileName
        {
            get { return "DlgMiniMap"; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
          {
            // Starts from an empty list; rows are then added only by OnRefresh.
            uiBehaviour.m_List_Info.Clear();
        }

        /// <summary>
        /// 重置
        /// </summary>
        public override void Reset()
        {
        }
        /// <summary>
        /// 注册界面上的事件
        /// </summary>
        public override void RegisterEvent()
        {
        }
        protected override void OnShow()
        {
            base.OnShow();
            // Showing the dialog syncs rows with the current players right away.
            OnRefresh();
        }
        protected override void OnRefresh()
        {
            base.OnRefresh();
            var listAllPlayerId = Singleton<PlayerManager>.singleton.GetAllPlayerId();
            // Starts as every tracked id, and each id still reported is struck off below, so the
            // ids left over belong to players who have gone. Example: tracked {1,2,3} and reported
            // {2,3,4} leaves {1} to delete and adds a row for 4.
            var listRemovedPlayerId = m_dicPlayerInfo.Keys.ToList();
            for (int i = 0; i < listAllPlayerId.Count; i++)
            {
                var unPlayerId = listAllPlayerId[i];
                listRemovedPlayerId.Remove(unPlayerId);
                if (!m_dicPlayerInfo.ContainsKey(unPlayerId))
                {
                    IXUIListItem uiListItemPlayerInfo = null;
                    try
                    {
                        uiListItemPlayerInfo = uiBehaviour.m_List_Info.AddListItem();
                        var uiSpritePlayer =
                            uiListItemPlayerInfo.GetUIObject("Sprite_Player") as IXUISprite;
                        if (uiSpritePlayer != null)
                        {
                            // The marker sprite is centred in its row; Translate moves the row
                            // itself, not the sprite.
                            uiSpritePlayer.CachedTransform.localPosition = Vector3.zero;
                        }
                        var miniMapInfo = new MiniMapInfoEntity(unPlayerId, uiListItemPlayerInfo);
                        m_dicPlayerInfo.Add(unPlayerId, miniMapInfo);
                        // Places and styles the new row right away instead of waiting for the next
                        // Update.
                        Translate(miniMapInfo.Player, uiListItemPlayerInfo, false);
                        Refresh(miniMapInfo.Player);
                    }
                    catch (Exception ex)
                    {
                        m_log.Fatal(ex.ToString());
                        // A row whose marker was not made goes; the next refresh adds a new one.
                        if (null != uiListItemPlayerInfo && !m_dicPlayerInfo.ContainsKey(unPlayerId))
                            uiBehaviour.m_List_Info.DelItem(uiListItemPlayerInfo);
                    }
                }
            }

            for (int i = 0; i < listRemovedPlayerId.Count; i++)
            {
                var id = listRemovedPlayerId[i];
                MiniMapInfoEntity mapInfo;
                if (m_dicPlayerInfo.TryGetValue(id, out mapInfo))
                {
                    if (null != mapInfo)
                    {
                        uiBehaviour.m_List_Info.DelItem(mapInfo.PlayerInfoItem);
                        m_dicPlayerInfo.Remove(id);
                    }
                }
            }
        }
        protected override void OnUnLoad()
        {
            // Forgets every tracked id, so the next OnRefresh treats every player as new.
            m_dicPlayerInfo.Clear();
        }

        /// <summary>
        /// The row is hidden when the player is not visible or is dead, and shown otherwise; a null
        /// player leaves the row's visibility as it was.
        /// </summary>
        public void UpdateMapInfoVisible(MiniMapInfoEntity mapPlayerInfo, PlayerBase player)
        {
            if (player == null) return;

            if (player.IsVisible() == false || player.IsDead)
            {
                mapPlayerInfo.PlayerInfoItem.SetVisible(false);
            }
            else
            {
                mapPlayerInfo.PlayerInfoItem.SetVisible(true);
            }
        }
        /// <summary>
        /// Does nothing for a player without a tracked row. Order matters. The base scale and
        /// sprite are set first. The top-score sprite then replaces the sprite for players other
        /// than the role. The role's enemy is checked last and overrides both sprite and scale, so
        /// an enemy who also leads shows as the enemy.
        /// </summary>
        public void Refresh(PlayerBase player)
        {
            if (player == null) return;
            MiniMapInfoEntity mapInfo = null;
            if (!m_dicPlayerInfo.TryGetValue(player.Id, out mapInfo))
            {
                return;
            }
            if (mapInfo == null)
            {
                return;
            }

            if (mapInfo.PlayerInfoItem != null)
            {
                UpdateMapInfoVisible(mapInfo, player);
                var uiSpritePlayer = mapInfo.PlayerInfoItem.GetUIObject("Sprite_Player") as IXUISprite;
                // Default scale for other players; the role and enemy branches overwrite it below.
                // Only x and y are given, so z is 0.
                uiSpritePlayer.CachedTransform.localScale = new Vector3(ConfigManager.singleton.GetOtherMapIconSize(),
                    ConfigManager.singleton.GetOtherMapIconSize());
                if (player.IsRole == true)
                {
                    uiSpritePlayer.SetSprite("xing");
                    uiSpritePlayer.CachedTransform.localScale = new Vector3(ConfigManager.singleton.GetSelfMapIconSize(),
                        ConfigManager.singleton.GetSelfMapIconSize());
                    // A change to the role can change every other marker's fight-result sprite, so
                    // refreshing the role cascades to all the others.
                    foreach (var otherInfo in m_dicPlayerInfo.Values)
                    {
                        // Skipping the role stops this method from calling itself without end; a
                        // player who has left has no marker to redraw.
                        if (otherInfo.Player == null || otherInfo.Player.IsRole == true)
                        {
                            continue;
                        }
                        Refresh(otherInfo.Player);
                    }
                }
                else
                {
                    // Sprite chosen by the role's fight result against this player: below zero,
                    // zero and above zero each pick a different sprite.
                    if (PlayerRole.singleton.PlayerBase.GetFightResult(player) < 0)
                        uiSpritePlayer.SetSprite("huang");
                    else if (PlayerRole.singleton.PlayerBase.GetFightResult(player) == 0)
                        uiSpritePlayer.SetSprite("hong");
                    else
                        uiSpritePlayer.SetSprite("lv");
                }
                // The top-score player gets its own sprite in place of the fight-result one; the
                // role keeps its own sprite even when it leads.
                if (player.Id == PlayerManager.singleton.TopPointPlayerId && !player.IsRole)
                {
                    uiSpritePlayer.SetSprite("wang");
                }
                // Checked last, so the enemy's sprite and scale win over both earlier choices.
                if (player.Id == PlayerRole.singleton.PlayerBase.EnemiesId)
                {
                    uiSpritePlayer.CachedTransform.localScale = new Vector3(ConfigManager.singleton.GetEnemyMapIconSize(),
                        ConfigManager.singleton.GetEnemyMapIconSize());
                    uiSpritePlayer.SetSprite("enemy");
                }
            }
        }

        /// <summary>
        /// Maps a world position onto the minimap. World x becomes local x and world z becomes
        /// local y, both doubled, and the row keeps its local z. Example: a player at (10, 0, -5)
        /// sits at local (20, -10). Does nothing if the player or the row is null.
        /// </summary>
        private void Translate(PlayerBase player, IXUIListItem uiListItem, bool bSmooth)
        {
            if (null != player && null != uiListItem)
            {
                var uiListItemPlayerInfo = uiListItem;
                if (null == uiListItemPlayerInfo)
                {
                    XLog.Log.Debug("null == uiListItemPlayerInfo");
                    return;
                }
                var vecPos = player.Pos;
                var vecTranslate = uiListItemPlayerInfo.CachedTransform.localPosition;
                vecTranslate.x =2.0f* vecPos.x;
                vecTranslate.y =2.0f* vecPos.z;
                uiListItemPlayerInfo.CachedTransform.localPosition = vecTranslate;
            }
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        public override void Update()
        {
            base.Update();
            // Rows are moved only after the dialog's UI is prepared, and only while the dialog is
            // shown.
            if (Prepared == false)
            {
                return;
            }
            if (IsVisible() == false)
            {
                return;
            }
           
            foreach (MiniMapInfoEntity mapInfo in m_dicPlayerInfo.Values)
            {
                // Runs every frame for every tracked row. For a player who has left, Player is
                // null and both calls return without doing anything until OnRefresh removes the
                // row.
                Translate(mapInfo.Player, mapInfo.PlayerInfoItem, false);
                UpdateMapInfoVisible(mapInfo, mapInfo.Player);

            }
        }
        #endregion
    }
}
