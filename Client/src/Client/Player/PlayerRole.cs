/*
 * Keeps the local player's side of a match as one shared instance: it creates and revives that
 * player's PlayerBase, passes most stats through to it, and drives the flow of the match. Born
 * must run before the stat properties that read PlayerBase without a null check. On a non-Battle
 * map, GameStart runs a one-second countdown coroutine that ends in GameOver. On the Battle map
 * the match instead ends in OnDead once DeathCount reaches BattleConfig.MaxLife. Otherwise each
 * death schedules the continue dialog; GameOver cancels that pending coroutine and the countdown,
 * reports stats, and half a second later opens the settlement screen and folds the match into the
 * saved battle records.
 */
using System.Collections;
using System.Collections.Generic;
using norleTia;
using norleTia.Audio;
using UnityAssetEx;
using UnityEngine;
using Common;
using Client.Common;
using Game;
using Client.Data;
using Client.Data.GameConfig;
using Client.Data.User;
using Client.GameMain;
using Client.UI;
using Client.PathFinding;
using Client.Scene;
using Client.BattleTip;
using norleTia.Platform;

namespace Client.Player
{
    public class PlayerRole : Singleton<PlayerRole>
    {
        /// <summary>
        /// Seconds left in a timed match; TimePass lowers it by one each second and calls GameOver
        /// when it reaches zero.
        /// </summary>
        private int m_matchTime = 0;

        /// <summary>
        /// Counts deaths that were not caused by another player's attack, as checked in OnDead.
        /// </summary>
        private uint m_uFallDownCount = 0;
        /// <summary>
        /// Last direction passed to ChangeDirection, stored normalized; it starts pointing up,
        /// which matches the direction Born sets.
        /// </summary>
        private Vector2 m_vec2TargetDirection = Vector2.up;
        private float m_fChangeDirectionTime = 0;

        private PlayerBase m_playerBase = null;
        /// <summary>
        /// Holds the name so that a name set before Born is applied to the PlayerBase that Born
        /// creates.
        /// </summary>
        private string m_strName = string.Empty;

        private float m_fLastKillEnemyTime = 0;
        /// <summary>
        /// Time.time of the latest Born, or of a Reborn that found a PlayerBase.
        /// </summary>
        private float m_fBornTime = 0;
        /// <summary>
        /// Counts plain revives since the last perfect Reborn, which resets it to zero.
        /// </summary>
        private int m_nHasRevivedCount = 0;

        /// <summary>
        /// Handle to the running countdown coroutine, kept so StopGameTimeProgress can stop it.
        /// </summary>
        private IEnumerator m_currentGameProcess;

        /// <summary>
        /// Handle to a pending DelayGameContinue; the coroutine clears it once the dialog is shown,
        /// and GameOver stops it if it is still waiting.
        /// </summary>
        private IEnumerator m_currentGameContinue;

        private bool m_bGameOver = false;
        public PlayerRole()
        {
        }
        #region interface

        public Vector2 Direction
        {
            get { return m_vec2TargetDirection; }
        }

        public bool IsDead
        {
            get
            {
                // With no PlayerBase yet, the role counts as dead.
                if (m_playerBase != null)
                    return m_playerBase.IsDead;
                else
                    return true;
            }
        }

        public bool IsGameOver
        {
            get { return m_bGameOver; }
            private set { m_bGameOver = value; }
        }

        public int MatchTime
        {
            get { return m_matchTime; }
            set { m_matchTime = value; }
        }

        public uint Id
        {
            get
            {
                if (m_playerBase != null)
                {
                    return m_playerBase.Id;
                }
                else
                    return 0;
            }
        }

        /// <summary>
        /// Reads from PlayerBase, so before Born this returns empty even after a name was set; the
        /// setter stores the name for Born and also applies it at once if a player exists.
        /// </summary>
        public string Name
        {
            get
            {
                if (m_playerBase != null)
                {
                    return m_playerBase.Name;
                }
                else
                    return string.Empty;
            }
            set
            {
                m_strName = value;
                if (m_playerBase != null)
                {
                    m_playerBase.Name = m_strName;
                }
            }
        }

        public uint KillCount
        {
            get
            {
                return PlayerBase.KillCount;
            }
            set
            { 
                PlayerBase.KillCount = value;
            }
        }

        public int HighestPoint
        {
            get
            {
                // Reading raises the stored highest point to the current one: with Point 120 and
                // HighestPoint 100, the getter stores 120 and returns it.
                if (PlayerBase.Point > PlayerBase.HighestPoint)
                {
                    PlayerBase.HighestPoint = PlayerBase.Point;
                }
                return PlayerBase.HighestPoint;
            }
            set
            {
                PlayerBase.HighestPoint = value;
            }
        }

        public uint LastKillCount
        {
            get
            {
                return PlayerBase.LastKillCount;
            }
            set
            {
                PlayerBase.LastKillCount = value;
            }
        }

        public uint DeathCount
        {
            get
            {
                if (m_playerBase != null)
                {
                    return m_playerBase.DeathCount;
                }
                else
                    return 0;
            }
        }

        public uint Point
        {
            get
            {
                if (m_playerBase != null)
                {
                    return (uint)m_playerBase.Point;
                }
                else
                    return 0;
            }
        }

        /// <summary>
        /// Not computed here; GameOver reports whatever value was last set from outside.
        /// </summary>
        public int Rank { get; set; }

        public uint FallDownCount
        {
            get { return m_uFallDownCount; }
        }

        public bool IsInProtect
        {
            get
            {
                if (m_playerBase != null)
                {
                    return m_playerBase.IsInProtect;
                }
                else
                    return false;
            }
        }

        public float BornTime
        {
            get { return m_fBornTime; }
        }

        public PlayerBase PlayerBase
        {
            get { return m_playerBase; }
        }
        #endregion

        #region action
        public void Born(int nPlayerTypeId)
        {
            IsGameOver = false;
            // Integer division groups equipped skin ids in threes, starting from 1: ids 1–3 give 0
            // and 4–6 give 1, so id 5 gives (5 - 1) / 3 = 1.
            m_playerBase = PlayerManager.singleton.CreatePlayer(nPlayerTypeId, (UserDataCenter.singleton.StoreData.GetEquipedSkinId(nPlayerTypeId) - 1) / 3);
            m_playerBase.IsRole = true;
            // These counters go through the PlayerBase property, so they can only be reset after
            // the player is created.
            KillCount = 0;
            LastKillCount = 0;
            m_playerBase.SetRandomPos();
            m_playerBase.SetDirection(Vector2.up);
            m_playerBase.Name = m_strName;
            m_playerBase.LastRebornTime = Time.time;

            // The banner is set only when a nation is saved in PlayerPrefs; the sprite name comes
            // from that nation's entry in DataNationalManager.
            if (PlayerPrefs.HasKey("nation"))
            {
                Debug.Log("xxxxxxxnation:"+ PlayerPrefs.GetString("nation"));
                var nationData = DataNationalManager.Instance.GetDataByNationName(PlayerPrefs.GetString("nation"));
                m_playerBase.NationalName = nationData.BannerSpriteName;
            }
            m_fBornTime = Time.time;
            DlgHeadInfo.singleton.Refresh(m_playerBase);
            CameraManager.singleton.SetTarget(m_playerBase.Body);

            // Born and Reborn both put Time.timeScale back to 1, so play runs at normal speed
            // after either.
            Time.timeScale = 1f;
        }

        public void Reborn()
        {
            Reborn(false);
        }

        public void Reborn(bool bPerfect)
        {
            // A perfect Reborn clears the last-kill tracking and the revive count.
            if (bPerfect)
            {
                m_fLastKillEnemyTime = 0;
                LastKillCount = 0;
                m_nHasRevivedCount = 0;
                // After a game over, a perfect Reborn restarts the match: it clears the role's
                // EnemiesId and gives every non-role player a perfect Reborn as well.
                if (IsGameOver)
                {
                    m_playerBase.EnemiesId = 0;
                    foreach (var player in PlayerManager.singleton.ListAllPlayer)
                    {
                        if (player.IsRole)
                            continue;
                        player.Reborn(true);
                    }
                }
                // Clearing the flag lets later deaths in OnDead schedule the continue dialog
                // again.
                IsGameOver = false;
            }
            else
            {
                // A plain Reborn counts one revive and leaves game-over state and kill tracking as
                // they are.
                m_nHasRevivedCount++;
            }
            if (m_playerBase != null)
            {
                m_playerBase.Reborn(bPerfect);
                AudioManager.singleton.Play("player_born");
                m_fBornTime = Time.time;
            }
            Time.timeScale = 1f;
        }

        public void ChangePlayerType(int nPlayerTypeId)
        {
            if (m_playerBase != null)
            {
                m_playerBase.ChangePlayerType(nPlayerTypeId);
            }
        }

        public void ChangeDirection(Vector2 direction)
        {
            // The stored direction is made unit length: (3, 4) becomes (0.6, 0.8).
            m_vec2TargetDirection = direction.normalized;
            m_playerBase.SetDirection(m_vec2TargetDirection);
        }

        /// <summary>
        /// Colors the tag of every other living player by how a fight with the role would end: a
        /// GetFightResult of -1 gives red, 0 white and 1 green, and any other value leaves the tag
        /// unchanged. Does nothing before Born.
        /// </summary>
        public void Update()
        {
            if (m_playerBase != null)
            {
                List<PlayerBase> players = PlayerManager.singleton.ListAllPlayer;
                foreach (var player in players)
                {
                    if (player == m_playerBase || player.IsDead)
                        continue;
                    
                    int fightResult = m_playerBase.GetFightResult(player);

                    if (fightResult == -1)
                    {
                        player.SetTagColor(Color.red);
                    }
                    else if (fightResult == 0)
                    {
                        player.SetTagColor(Color.white);
                    }
                    else if (fightResult == 1)
                    {
                        player.SetTagColor(Color.green);
                    }
                }
            }
        }

        public void OnDead()
        {
            if (PlayerBase != null) PlayerBase.StopAddedSpeedSkill();
            // Only deaths not caused by another player's attack count as falls.
            if (!PlayerBase.LastDeadByOtherAttack)
            {
                m_uFallDownCount++;
            }

            // After game over a death goes no further, so no continue dialog is queued over the
            // settlement screen.
            if (IsGameOver)
                return;
            // On the Battle map lives are limited: with MaxLife 3, the third death calls GameOver
            // instead of offering to continue.
            if (DlgGameStart.singleton.CurrentLevelChoose == (uint)MapType.Battle)//地狱
            {
                if (DeathCount >= BattleConfig.MaxLife)
                {
                    GameOver();
                    return;
                }
            }
        
            // The handle is stored so GameOver can cancel the dialog if the match ends during the
            // wait.
            m_currentGameContinue = DelayGameContinue();
            GameBehaviour.Instance.StartCoroutine(m_currentGameContinue);
            
        }

        System.Collections.IEnumerator DelayGameContinue()
        {
            DlgJoyStick.singleton.SetVisible(false);
            // Waits 1.3 s after a kill by another player and 0.3 s after a fall before opening the
            // continue dialog; the joystick stays hidden from the start of the wait.
            yield return new WaitForSeconds(PlayerBase.LastDeadByOtherAttack ? 1.3f : 0.3f);
            DlgContinue.singleton.SetVisible(true);
            m_currentGameContinue = null;
        }

        public void OnBeKill(PlayerBase player)
        {

        }

        public void OnKillEnemy(PlayerBase player)
        {
            if (player == null || player.IsError || player == m_playerBase)
                return;
        }

        /// <summary>
        /// Returns false only when the current item is one of the two listed types and no player is
        /// within its Range; with no item or any other item it returns true.
        /// </summary>
        public bool IsHaveNearestPlayer()
        {
            if (PlayerBase.CurrentItem != null)
                if (PlayerBase.CurrentItem.TypeID == (int)EnumFightItemType.eFightItemType_ChangeSpeedValue || PlayerBase.CurrentItem.TypeID == (int)EnumFightItemType.eFightItemType_CurseMoveReserve)
                {
                    var nearestPlayer = PlayerBase.GetNearestPlayer(PlayerBase.CurrentItem.Range);
                    if (nearestPlayer == null)
                    {
                        return false;
                    }
                    return true;
                }
            return true;
        }
        #endregion
        //开始游戏
        public void GameStart(int gameTime)
        {
            // Only non-Battle maps are timed; Battle matches end through the life limit in OnDead.
            if (DlgGameStart.singleton.CurrentLevelChoose != (uint)MapType.Battle)
            {
                MatchTime = gameTime;
                LaunchGameTimeProgress();
            }

        }

        //启动定时器
        void LaunchGameTimeProgress()
        {
            // Stops any earlier countdown first, so two coroutines do not both decrement
            // MatchTime.
            StopGameTimeProgress();
            m_currentGameProcess = TimePass();
            GameBehaviour.Instance.StartCoroutine(m_currentGameProcess);
        }

        IEnumerator TimePass()
        {
            // With gameTime 3 this waits three seconds while MatchTime goes 2, 1, 0, then calls
            // GameOver; with 0 or less, GameOver runs at once inside StartCoroutine.
            while (MatchTime > 0)
            {
                yield return new WaitForSeconds(1);
                MatchTime--;
            }
            GameOver();
        }

        public void StopGameTimeProgress()
        {
            if (m_currentGameProcess != null)
                GameBehaviour.Instance.StopCoroutine(m_currentGameProcess);

        }


        public void GameOver()
        {
            // Stops the countdown so that a GameOver reached through OnDead is not followed by a
            // second one from TimePass.
            StopGameTimeProgress();

            // Set before anything else, so any later death returns early in OnDead.
            IsGameOver = true;

            AudioManager.singleton.Play("gameover");

            // The role stands in the idle pose and drops its current item.
            m_playerBase.ChangeState(EnumState.eState_Idle);
            m_playerBase.CurrentItem = null;

            // Cancels a continue dialog that is still waiting, so it cannot open over the
            // settlement screen.
            if (m_currentGameContinue != null)
            {
                GameBehaviour.Instance.StopCoroutine(m_currentGameContinue);
            }

            // The settlement UI and the record keeping run half a second later, in DelayGameOver.
            GameBehaviour.Instance.StartCoroutine(DelayGameOver());

            // The first-battle report and the cross-promotion ad run once, because the flag is
            // cleared at the end of this block.
            if (UserDataCenter.singleton.BattleData.isFristBattle)
            {
                DlgRuleTip.singleton.SetVisible(false);
                PluginToolWrapper.singleton.ToggleUMEvent("tDeathCount", (int)PlayerRole.singleton.DeathCount);
                PluginToolWrapper.singleton.ToggleUMEvent("tKillCount", (int)PlayerRole.singleton.KillCount);
                PluginToolWrapper.singleton.ToggleUMEvent("tScore", (int)PlayerRole.singleton.Point);
                PluginToolWrapper.singleton.ToggleUMEvent("tMessageCount", BattleTipInfoManager.singleton.SendMessageCount);
                PluginToolWrapper.singleton.ToggleUMEvent("event_firstfight");
                PluginToolWrapper.singleton.ToggleUMEvent("SHOW_rank", PlayerRole.singleton.Rank);
                PluginToolWrapper.singleton.CrossPromotionSDK_ShowAdInGame();
                UserDataCenter.singleton.BattleData.isFristBattle = false;
            }

            // The two battle levels report the same stats under their own event names; other
            // scenes report nothing here.
            if(GameSceneManager.singleton.SceneIndex == (int)EnumScene.BattleLevel1)//普通
            {
                PluginToolWrapper.singleton.ToggleUMEvent("event_finishgame");
                PluginToolWrapper.singleton.ToggleUMEvent("NL_kill", (int)PlayerRole.singleton.KillCount);
                PluginToolWrapper.singleton.ToggleUMEvent("NL_death", (int)PlayerRole.singleton.DeathCount);
                PluginToolWrapper.singleton.ToggleUMEvent("NL_score", (int)PlayerRole.singleton.Point);
                PluginToolWrapper.singleton.ToggleUMEvent("NL_rank", PlayerRole.singleton.Rank);
                PluginToolWrapper.singleton.ToggleUMEvent("event_fallDown", (int)PlayerRole.singleton.FallDownCount);
                PluginToolWrapper.singleton.ToggleUMEvent("event_fireSkillCount", DlgControl.singleton.FireSkillCount);
                PluginToolWrapper.singleton.ToggleUMEvent("event_addSpeedSkillCount", (int)PlayerRole.singleton.PlayerBase.TotalAddedSpeedSkillTime);
                PluginToolWrapper.singleton.ToggleUMEvent("NL_end");


            }else if (GameSceneManager.singleton.SceneIndex == (int)EnumScene.BattleLevel2)//中级
            {
                PluginToolWrapper.singleton.ToggleUMEvent("event_Hfinishgame");
                PluginToolWrapper.singleton.ToggleUMEvent("HL_kill", (int)PlayerRole.singleton.KillCount);
                PluginToolWrapper.singleton.ToggleUMEvent("HL_death", (int)PlayerRole.singleton.DeathCount);
                PluginToolWrapper.singleton.ToggleUMEvent("HL_score", (int)PlayerRole.singleton.Point);
                PluginToolWrapper.singleton.ToggleUMEvent("HL_rank", PlayerRole.singleton.Rank);
                PluginToolWrapper.singleton.ToggleUMEvent("event_HfallDown", (int)PlayerRole.singleton.FallDownCount);
                PluginToolWrapper.singleton.ToggleUMEvent("event_HfireSkillCount", DlgControl.singleton.FireSkillCount);
                PluginToolWrapper.singleton.ToggleUMEvent("event_HaddSpeedSkillCount", (int)PlayerRole.singleton.PlayerBase.TotalAddedSpeedSkillTime);
                PluginToolWrapper.singleton.ToggleUMEvent("HL_end");

            }



        }

        System.Collections.IEnumerator DelayGameOver()
        {
            yield return new WaitForSeconds(0.5f);
            DlgSettlement.singleton.SetVisible(true);
            DlgContinue.singleton.SetVisible(false);
            DlgBattleInfo.singleton.SetVisible(false);
            DlgControl.singleton.SetVisible(false);
            DlgJoyStick.singleton.SetVisible(false);
            DlgMiniMap.singleton.SetVisible(false);
            // The zero-use events are sent before the skill counters below are reset for the next
            // match.
            if(DlgControl.singleton.FireSkillCount == 0)
            {
                PluginToolWrapper.singleton.ToggleUMEvent("event_zeroFire");
            }
            if (PlayerBase.TotalAddedSpeedSkillTime == 0)
            {
                PluginToolWrapper.singleton.ToggleUMEvent("event_zeroAddSpeed");
            }
            DlgControl.singleton.FireSkillCount = 0;
            PlayerBase.TotalAddedSpeedSkillTime = 0;
            // Adds the match to the lifetime records: kills are added to totalKill, while maxKill
            // and topScore only rise, so 7 kills against a maxKill of 5 makes it 7.
            UserDataCenter.singleton.BattleData.totalKill += (int)PlayerRole.singleton.KillCount;
            if (PlayerRole.singleton.KillCount>UserDataCenter.singleton.BattleData.maxKill) UserDataCenter.singleton.BattleData.maxKill = (int)PlayerRole.singleton.KillCount;
            if (PlayerRole.singleton.Point > UserDataCenter.singleton.BattleData.topScore) UserDataCenter.singleton.BattleData.topScore = (int)PlayerRole.singleton.Point;
            // PlayerPrefs.Save writes the stored preferences to disk.
            PlayerPrefs.Save();
        }

    }
}
