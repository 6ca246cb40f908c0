/*
 * Singleton that owns every player, keyed by an id taken from a counter that starts at 1;
 * s_enemyError uses id 0 and is returned for unknown ids. Init must run first, since it sets
 * TotalCount and the scene data that GetAIData reads. Update is called from outside each frame. It
 * spawns AIs until the roster reaches TotalCount, rebuilds the list snapshot when the dictionary
 * has changed, and updates every player. It also revives dead AIs, moves the top-score marker and,
 * on the Battle map, ends the game once every AI is out of lives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Game;

using Common;
using Client.PathFinding;
using Client.Scene;
using Client.Data;
using Client.UI;
using UILib.XUIExt;
using UILib.XContainer;
using Config;
using Client.UI.UICommon;
using Utility.Export;
using norleTia.Audio;
using Effect;

namespace Client.Player
{
    internal class PlayerManager : Singleton<PlayerManager>
    {
        bool m_bIsAllowAIProtect = true; //是否允许AI的保护期
        bool m_bIsAllowCreateAI = true; //是否允许产生AI

        /// <summary>
        /// Set in Init, and read by GetAIData to split the AI levels.
        /// </summary>
        DataScene m_dataScene = null;

        public bool IsAllowAIProtect
        {
            get { return m_bIsAllowAIProtect; }
            set { m_bIsAllowAIProtect = value; }
        }
        /// <summary>
        /// The id comes from a counter that only grows, and DeleteAll does not reset it, so
        /// Dictionary.Add never meets a duplicate key. Setting m_bHasChanged makes the next Update
        /// rebuild m_listAllPlayer.
        /// </summary>
        public PlayerBase CreatePlayerAI(int nPlayerTypeId,int skinType)
        {
            PlayerAI playerAI = new PlayerAI(m_unAllocEnmeyId++, nPlayerTypeId, skinType);
            
            EffectManager.singleton.PlayEffect(2, playerAI,0);

            playerAI.SetActive(true);
            if(IsAllowAIProtect)
                playerAI.EnterProtect(ConfigManager.singleton.GetProtectTime());
            m_dicAllPlayers.Add(playerAI.Id, playerAI);
            m_bHasChanged = true;

            playerAI.SetRandomPos();
            playerAI.SetRandomDir();

            playerAI.Name = NameConfigMgr.singleton.GetRandomName();

            Client.UI.UICommon.DlgBase<DlgHeadInfo, DlgHeadInfoBehaviour>.singleton.Refresh();
            Client.UI.UICommon.DlgBase<DlgMiniMap, DlgMiniMapBehaviour>.singleton.Refresh();

            return playerAI;
        }

        /// <summary>
        /// Same as CreatePlayerAI, but with no protection period, random position, random direction
        /// or name. The caller places this player.
        /// </summary>
        public PlayerBase CreatePlayer(int nPlayerTypeId,int nSkinId)
        {
            PlayerBase playerBase = new PlayerBase(m_unAllocEnmeyId++, nPlayerTypeId, nSkinId);
            
            EffectManager.singleton.PlayEffect(2, playerBase, 0);

            playerBase.SetActive(true);
            m_dicAllPlayers.Add(playerBase.Id, playerBase);
            m_bHasChanged = true;

            Client.UI.UICommon.DlgBase<DlgHeadInfo, DlgHeadInfoBehaviour>.singleton.Refresh();
            Client.UI.UICommon.DlgBase<DlgMiniMap, DlgMiniMapBehaviour>.singleton.Refresh();

            return playerBase;
        }

        public bool IsAllowUpdateAI
        {
            get{return m_bIsAllowCreateAI;}
            set{m_bIsAllowCreateAI = value;}

        }

        /// <summary>
        /// The try/catch logs any exception as Fatal and swallows it, so the rest of that frame's
        /// work is skipped but later frames still run.
        /// </summary>
        public void Update()
        {
            if (PlayerRole.singleton.IsGameOver)
                return;

            try
            {
                // A spawn needs three things: fewer players than TotalCount, more than 2 s since
                // the last attempt, and bUpdateEnemy true. The timer resets even when AI creation
                // is turned off. Random.Range on ints excludes the upper bound, so the type is 1–3
                // and the skin is 0–2.
                if (m_dicAllPlayers.Count < m_unTotalCount && ( Time.time - m_fLastBornTime) > 2 && m_bUpdateEnemy)
                {
                    if (m_bIsAllowCreateAI)
                    {
                        int nPlayerTypeId = UnityEngine.Random.Range(1, 4);
                        int skinType = UnityEngine.Random.Range(0, 3);
                        // The level is chosen after the new AI is already in the dictionary, so
                        // the count includes it.
                        AdjustPlayerAILevel(CreatePlayerAI(nPlayerTypeId, skinType) as PlayerAI);
                    }
                    m_fLastBornTime = Time.time;
                }


                if (m_bHasChanged)
                {
                    m_bHasChanged = false;
                    // Work is done on a snapshot list, so players added or removed during the loop
                    // do not disturb iteration over the dictionary.
                    m_listAllPlayer = m_dicAllPlayers.Values.ToList();
                }

                //找最高分
                int nTopPoint = 0;
                uint unTopPlayerId = 0;
                for (int i = 0; i < m_listAllPlayer.Count; i++)
                {
                    PlayerBase playerBase = m_listAllPlayer[i];
                    playerBase.Update();

                    //使用记录的死亡时间，来规定再重生的时候
                    if (playerBase.HasDeadTime > 5 && !playerBase.IsRole)
                    {
                        if (Client.UI.UICommon.DlgBase<DlgGameStart, DlgGameStartBehaviour>.singleton.CurrentLevelChoose == (uint)MapType.Battle && playerBase.DeathCount >= Client.Data.GameConfig.BattleConfig.MaxLife)
                        { }
                        else
                        {
                            if (m_bIsAllowCreateAI)
                            {
                                playerBase.Reborn();
                                m_log.Debug("重生后是否冲撞：" + ((PlayerAI)playerBase).IsAIUseFireSkill);
                            }
                        }
                    }
                    
                    // The comparison is strictly greater, so on a tie the earlier player in the
                    // list keeps the lead. If every player is dead or has 0 points, unTopPlayerId
                    // stays 0.
                    if (!playerBase.IsDead)
                    {
                        if (playerBase.Point > nTopPoint)
                        {
                            nTopPoint = playerBase.Point;
                            unTopPlayerId = playerBase.Id;
                        }
                    }
                }

                // For ids not in the dictionary, GetPlayer returns s_enemyError instead of null,
                // so the null checks below do not filter it.
                if (unTopPlayerId != m_unTopPointPlayerId)
                {
                    //原来
                    PlayerBase oldPlayer = PlayerManager.singleton.GetPlayer(m_unTopPointPlayerId);
                    m_unTopPointPlayerId = unTopPlayerId;

                    if (null != oldPlayer)
                    {
                        oldPlayer.OnLostTopPoint();
                    }
                    PlayerBase player = PlayerManager.singleton.GetPlayer(unTopPlayerId);
                    if (null != player)
                    {
                        player.OnGetTopPoint();
                    }
                }

                if (Client.UI.UICommon.DlgBase<DlgGameStart, DlgGameStartBehaviour>.singleton.CurrentLevelChoose == (uint)MapType.Battle)
                {
                    bool bAllDead = true;
                    for (int i = 0; i < m_listAllPlayer.Count; i++)
                    {
                        PlayerBase playerBase = m_listAllPlayer[i];
                        if (!playerBase.IsRole)
                        {
                            // An AI counts as out only if it has been dead for at least 1 and has
                            // used up MaxLife.
                            if (playerBase.HasDeadTime < 1 || playerBase.DeathCount < Client.Data.GameConfig.BattleConfig.MaxLife)
                            {
                                bAllDead = false;
                                break;
                            }
                        }
                    }

                    // The full-roster check stops the game from ending before every AI has
                    // spawned.
                    if (m_listAllPlayer.Count == m_unTotalCount && bAllDead)
                    {
                        PlayerRole.singleton.GameOver();
                    }
                }
            }
            catch (Exception ex)
            {
                m_log.Fatal(ex.ToString());
            }
          
        }

        public PlayerBase GetPlayer(uint unId)
        {
            PlayerBase playerBase = null;
            if (!m_dicAllPlayers.TryGetValue(unId, out playerBase))
            {
                return s_enemyError;
            }
            return playerBase;
        }

        /// <summary>
        /// Returns a new list, so callers may change it without touching the dictionary.
        /// </summary>
        public List<uint> GetAllPlayerId()
        {
            List<uint> uList = new List<uint>();
            foreach (var item in m_dicAllPlayers.Keys)
            {
                uList.Add(item);
            }
            return uList;
        }

        /// <summary>
        /// Sorts the shared m_listAllPlayer in place by points, highest first, which also changes
        /// the order Update walks and breaks ties in. The role's rank is 1-based. For example,
        /// points 30, 50 and 10 with the role on 10 sort to 50, 30, 10, giving rank 3. For a
        /// negative nCount, or when there is no role, nRoleRank is left unchanged.
        /// </summary>
        public List<uint> GetTopPointPlayer(int nCount, ref int nRoleRank)
        {
            if (nCount < 0)
            {
                return new List<uint>();
            }

            m_listAllPlayer.Sort((PlayerBase left, PlayerBase right)=>
                {
                    if(left.Point > right.Point)
                    {
                        return -1;
                    }
                    else if(left.Point < right.Point)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                });

            List<uint> playerIdList = new List<uint>();

            for (int i = 0; i < m_listAllPlayer.Count; i++)
            {
                if (i >= nCount)
                    break;
                playerIdList.Add(m_listAllPlayer[i].Id);
            }
            //求出玩家的排名
            for (int i = 0; i < m_listAllPlayer.Count; i++)
            {
                uint id = m_listAllPlayer[i].Id;
                if (GetPlayer(id).IsRole)
                {
                    nRoleRank = i+1;
                }
            }
            
            return playerIdList;
        }

        public uint TopPointPlayerId
        {
            get
            {
                return m_unTopPointPlayerId;
            }
        }

        public uint TotalCount
        {
            get
            {
                return m_unTotalCount;
            }

            set
            {
                m_unTotalCount = value;
            }
        }

        public void Init()
        {
           
           m_dataScene  = DataSceneManager.Instance.GetDataBySceneId(GameSceneManager.singleton.SceneIndex);
           // Example: AI counts of 4, 4, 4 and 2 give TotalCount 15.
           TotalCount = (uint)(m_dataScene.LowAICount + m_dataScene.MiddleCount + m_dataScene.HeightAICount + m_dataScene.RichAICount+1); //加1是自己
           m_log.Debug("TOTALCount" + TotalCount);
        }

        /// <summary>
        /// 依据玩家数量调整AI的等级
        /// </summary>
        public void AdjustPlayerAILevel(PlayerAI playerAI)
        {
            // Passes the player count minus one, so the new AI's position in spawn order picks its
            // difficulty tier.
            if (playerAI == null)
                return;
            DataAi aiData = GetAIData(m_dicAllPlayers.Count-1);
                playerAI.IsAIUseFireSkill    = aiData.IsUseFireSkill;
                playerAI.IsAIUseAddSpeedSkill = aiData.IsUseAddSpeed;
                playerAI.SearchDuration      = aiData.SearchDuration;
                playerAI.SearchRange         = aiData.SearchRange;
                playerAI.WarningDuration     = aiData.WarningDuration;
                playerAI.WarningRange        = aiData.WarningRange;
                playerAI.IsUseItem           = aiData.IsUseItem;
                playerAI.IsOnlyFindCoin      = aiData.IsOnlyFindCoin;
        }

        /// <summary>
        /// 依据ID号获取AIData
        /// </summary>
        /// <param name="playerId">玩家数量</param>
        /// <returns></returns>
        public DataAi GetAIData(int playerId)
        {
            int i;
            int aiLevel = 1;
            for(i=0;i<= TotalCount;i++)
            {
                if(playerId>m_dataScene.LowAICount)
                {
                    aiLevel = 2; 
                }
                if (playerId > m_dataScene.LowAICount+ m_dataScene.MiddleCount)
                {
                    aiLevel = 3;
                }
                if (playerId > m_dataScene.LowAICount + m_dataScene.MiddleCount + m_dataScene.HeightAICount)
                {
                    aiLevel = 4;
                }
            }
            m_log.Debug("AI:"+aiLevel);
           return DataAiManager.Instance.GetDataByLevel(aiLevel);

        }

        public bool bUpdateEnemy
        {
            get
            {
                return m_bUpdateEnemy;
            }

            set
            {
                m_bUpdateEnemy = value;
            }
        }


        public void ResetALLPlayerData()
        {
            foreach (var item in m_dicAllPlayers.Values)
            {
                item.Reset();
            }

        }
        /// <summary>
        /// Deactivates, resets and disposes every player, then empties the dictionary.
        /// m_bHasChanged makes the next Update rebuild an empty list. m_unTopPointPlayerId and the
        /// id counter are kept.
        /// </summary>
        public void DeleteAll()
        {
            foreach (var item in m_dicAllPlayers.Values)
            {
                item.SetActive(false);
                item.Reset();
                item.KillCount = 0;
                item.Dispose();
            }
            m_dicAllPlayers.Clear();
            m_bHasChanged = true;
        }
        /// <summary>
        /// Hides every player but keeps them registered, unlike DeleteAll.
        /// </summary>
        public void RemoveAllPlayerObj()
        {
            foreach (var item in m_dicAllPlayers.Values)
            {
                item.SetActive(false);
            }
        }
        /// <summary>
        /// Starts true so the first Update builds the list.
        /// </summary>
        bool m_bHasChanged = true;
        /// <summary>
        /// Snapshot of the dictionary values. It is rebuilt only when m_bHasChanged is set, and
        /// GetTopPointPlayer reorders it.
        /// </summary>
        List<PlayerBase> m_listAllPlayer = new List<PlayerBase>();
        Dictionary<uint, PlayerBase> m_dicAllPlayers = new Dictionary<uint, PlayerBase>();

        public List<PlayerBase> ListAllPlayer
        {
            get
            {
                return m_listAllPlayer;
            }
        }

        uint m_unAllocEnmeyId = 1;

        IXLog m_log = XLog.GetLog<PlayerManager>();

        uint m_unTopPointPlayerId = 0;
        private uint m_unTotalCount = 15; //玩家数量，比实际玩家总数要多1

        /// <summary>
        /// Id 0 is never handed out by the counter, so this placeholder never clashes with a real
        /// player.
        /// </summary>
        private static PlayerBase s_enemyError = new PlayerBase(0, 0, 0);

        /// <summary>
        /// Time.time of the last spawn attempt, used for the 2 s gap in Update.
        /// </summary>
        float m_fLastBornTime = 0;

        bool m_bUpdateEnemy = true;
    }
}
