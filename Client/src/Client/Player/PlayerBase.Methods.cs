/*
 * Runs one character in a match. It sets the character's type and model, speeds it up or slows it
 * down, and handles protection and reversed-direction timers, fights, death, rebirth and
 * level-based scaling. Most timed effects follow one pattern: set a flag or speed, play an effect
 * through EffectManager, and start a coroutine on GameBehaviour.Instance that waits and then
 * undoes them. Several of these handles are kept in fields so a newer call can stop the older one
 * first. Update drives the state manager each frame, drains or refills speed-skill stamina, and
 * kills a character that falls below y = -2. OnTriggerFight, OnDead, DelayDead and Reborn make up
 * the death cycle, and ChangePlayerType rebuilds the model while keeping attached effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Client.Common;
using Effect;
using Game;
using norleTia.Audio;
using UnityEngine;
using Client.Data.User;
using Client.UI;
using UILib;
using Client.Item;
using Client.UI.UICommon;
using Common;
using UnityPlugin;
using Utility.Export;
using Client.GameMain;
using Client.Tutorial;
using Client.BattleTip;
using Client.Scene;
using Config;

namespace Client.Player
{
    /// <summary>
    /// 角色基类
    /// </summary>
    public partial class PlayerBase : IDisposable, IHero,IFollowTarget
    {
        /// <summary>
        /// Channel values are written as 0–255 divided by 255 because Unity's Color takes floats
        /// from 0 to 1.
        /// </summary>
        public static Color colorGreen = new Color(46/255f, 174/255f, 100/255f);
        public static Color colorRed = new Color(219/255f, 64/255f, 64/255f);
        public static Color colorYellow = new Color(230/255f, 182/255f, 14/255f);

        /// <summary>
        /// Builds the character's data and model immediately. An invalid id or type only raises the
        /// error flag; construction still continues.
        /// </summary>
        public PlayerBase(uint unPlayerId, int nPlayerTypeId, int nSkinId)
        {
            m_unId = unPlayerId;
            m_skinId = nSkinId;
            m_unEnemiesId = 0;

            // A zero player id, or a type id of zero or less, sets m_bIsError, but the model is
            // still loaded below.
            if (0 == m_unId || 0 >= nPlayerTypeId)
            {
                m_bIsError = true;
            }

            KillCount = 0;
            LastKillCount = 0;
            // These config values are only defaults. AdjustLevel overwrites the fly distance and
            // duration from the level table.
            m_fFlyDistance = Singleton<ConfigManager>.singleton.GetFlyDistance();
            m_fFlyDuration = Singleton<ConfigManager>.singleton.GetFlyDuration();

            // Needs m_skinId, set above, to pick a data row. Because no model exists yet at this
            // point, this first call also takes the starting point value from that row.
            ChangePlayerType(nPlayerTypeId);

            m_playerStateManager = new PlayerStateManager(this);
            m_deadRange = Singleton<ConfigManager>.singleton.GetDeadRange();
        }

        /// <summary>
        /// The finalizer path still destroys the model GameObject, because Dispose does that
        /// outside its disposing branch.
        /// </summary>
        ~PlayerBase()
        {
            Dispose(false);
        }

        //击杀敌人
        public void OnKillEnemy(PlayerBase player)
        {
            // Null victims and victims flagged IsError are ignored, so they add nothing to the
            // kill counters.
            if (null == player || player.IsError)
            {
                return;
            }
            // Killing yourself never counts as a kill.
            if (player == this)
            {
                return;
            }

            // KillCount is the running total, which only Reset clears. LastKillCount counts kills
            // since the last rebirth, because Reborn sets it to 0.
            KillCount++;
            LastKillCount++;

            // Stamps the killer's id on the victim.
            player.EnemiesId = this.Id;

            // Must run before m_fKillOtherAfterTime is updated below. RefreshKillerType reads
            // LastKillOtherTime, which must still measure from the previous kill.
            RefreshKillerType();

            //击杀提示
            BattleTip.BattleTipInfoManager.singleton.TriggerKillHitInfo(this, player);


            // Becomes the start point for the gap measured at the next kill. OnDead also resets
            // it.
            m_fKillOtherAfterTime = Time.time;
        }

        //上次击中敌人的时间间隔
        public float LastKillOtherTime
        {
            get
            {
                // Gives 0 for the first kill since rebirth or while dead. Otherwise it gives the
                // seconds since the previous kill: kills at t=10 and t=13 give 3 inside the second
                // OnKillEnemy.
                if(LastKillCount == 1 || IsDead) 
                {
                    return 0;
                }
                return Time.time - m_fKillOtherAfterTime;
            }
        }

        //是否可见
        public bool IsVisible()
        {
            // Reports the stored flag, not the GameObject's state. FadeOut hides the object
            // without touching m_bActive, so this can still return true.
            return m_bActive;
        }

        //设置激活
        public void SetActive(bool bActive)
        {
            // Stored first so that OnLoadModelFinished can re-apply it to a freshly created model
            // through SetActive(m_bActive).
            m_bActive = bActive;

            if (null != m_playerBehaviour)
            {
                m_playerBehaviour.GameObjectCached.SetActive(bActive);
            }
        }

        //免疫
        public void EnterProtect(float duration)
        {
            // Re-entering protection stops the old effect before playing a new one, so only one
            // protect effect handle is held at a time.
            IsInProtect = true;
            if (protectEffect != null)
            {
                EffectManager.singleton.StopEffect((int)EnumEffect.EnterProtectEffect, protectEffect);
                protectEffect = null;
            }

            protectEffect = EffectManager.singleton.PlayEffect((int)EnumEffect.EnterProtectEffect, this,0);
            // An earlier timer would end this protection before its own duration.
            if (protectCoroutine != null)
            {
                GameBehaviour.Instance.StopCoroutine(protectCoroutine);
            }
            // The handle lets the next EnterProtect call and OnDead stop this timer.
            protectCoroutine = GameBehaviour.Instance.StartCoroutine(DelayExitProtect(duration));
        }

        /// <summary>
        /// Runs on GameBehaviour.Instance, so the wait continues whatever happens to this object.
        /// When it ends it clears both the protection flag and the effect.
        /// </summary>
        private IEnumerator DelayExitProtect(float duration)
        {
            yield return new WaitForSeconds(duration);
            IsInProtect = false;
            if (protectEffect != null)
            {
                EffectManager.singleton.StopEffect((int)EnumEffect.EnterProtectEffect, protectEffect);
                protectEffect = null;
            }
        }

        //控制反转
        public void ReverseOperation(int resetInDuration)
        {
            // The coroutine handle is not stored here, so overlapping calls are not cancelled: the
            // earliest timer to finish clears OperationReversed. The delay is in whole seconds.
            GameBehaviour.Instance.StartCoroutine(ResetOperation(resetInDuration));
            OperationReversed = true;
        }

        private IEnumerator ResetOperation(int delay)
        {
            yield return new WaitForSeconds(delay);
            OperationReversed = false;
        }

        //之改变一段时间后变回来
        public void ChangePlayerTypeDuration(int playerTypeId, float duration)
        {
            // The current m_nTypeId is captured before the change, so the coroutine restores the
            // old type. Swapping these two lines would capture the new type instead. For example,
            // type 2 changed to 1 for 5 s returns to 2.
            GameBehaviour.Instance.StartCoroutine(ChangePlayerTypeDelay(m_nTypeId, duration));
            ChangePlayerType(playerTypeId);
        }

        /// <summary>
        /// Also used by CheckTrigger for the stiff pause of a regular type switch.
        /// </summary>
        private IEnumerator ChangePlayerTypeDelay(int playerTypeId, float delay)
        {
            yield return new WaitForSeconds(delay);
            // Skipped when dead, so a character that dies during the delay keeps the temporary
            // type.
            if (!this.m_bIsDead)
            {
                // The restore also undoes CheckTrigger's SetSpeed(0) freeze by resetting speed and
                // re-enabling movement.
                ChangePlayerType(playerTypeId);
                //角色状态还原的时候，速度应该是恢复了
                ResetSpeed();
                IsAllowMove = true;
            }
             
        }

        //改变角色类型
        public void ChangePlayerType(int nPlayerTypeId)
        {
            // Asking for the current type returns at once, with no model reload and no speed
            // reset.
            if (m_nTypeId == nPlayerTypeId)
            {
                return;
            }

            m_nTypeId = nPlayerTypeId;

            // Fallback model path, used when no data row is found or the row's ModelFile is empty.
            string strModelFile = "Model/Player/bu_0";

            DataPlayer data = null;
            // Only used for the role. It looks up the skin equipped for the new type.
            int skinId = Singleton<UserDataCenter>.singleton.StoreData.GetEquipedSkinId(m_nTypeId);
                 
            // For characters other than the role, the row id is m_skinId * 3 + type id: skin 2
            // with type 3 reads row 9.
            if(!IsRole)
                data = DataPlayerManager.Instance.GetDataById(m_skinId * 3 + m_nTypeId);
            else
            {
                data = DataPlayerManager.Instance.GetDataById(skinId);
            }
            

            if (null != data)
            {
                // Points are taken from the row only while no model exists, which happens during
                // the first load from the constructor. Later type changes keep the points already
                // earned.
                if (null == m_playerBehaviour)
                    m_nPoint = data.Point;
                // Base speed resets to the row's speed, which drops any value set by SetSpeed.
                m_nInitSpeedValue = data.Speed;
                m_baseSpeed = m_nInitSpeedValue;

                if (!string.IsNullOrEmpty(data.ModelFile))
                {
						strModelFile = string.Format("Model/Player/{0}", data.ModelFile);
                }
            }

            // Runs even when no row was found, using the fallback path.
            ChangeModel(strModelFile);
            DlgMiniMap.singleton.Refresh(this);
        }

        //是否反方向
        public bool IsReverseDir
        {
            get { return m_bIsReverseDir; }
            set
            {
                m_bIsReverseDir = value;
            }
        }

        bool m_bIsReverseDir = false;

        /// <summary>
        /// Handle of the running DelayExitProtect. EnterProtect and OnDead stop it through this
        /// field.
        /// </summary>
        private Coroutine protectCoroutine = null;

        //延时执行改变反方向
        public void DealyChangeReverseDir(float dealyTime = 0)
        {
            // Ignored while dead. A new curse stops the previous timer and effect, so the reversal
            // restarts with the full dealyTime instead of ending on the older timer.
            if (!m_bIsDead)
            {
                if (curseCoroutine != null)
                {
                    GameBehaviour.Instance.StopCoroutine(curseCoroutine);
                }

                if (null != curseEffect)
                {
                    EffectManager.singleton.StopEffect((int)EnumEffect.ChangeReverseDirEffect, curseEffect);
                }

                m_bIsReverseDir = true;
                // curseEffect is replaced here, so the old handle stopped above is no longer
                // referenced.
                curseEffect = EffectManager.singleton.PlayEffect((int)EnumEffect.ChangeReverseDirEffect, this,0);
                curseCoroutine = GameBehaviour.Instance.StartCoroutine(DealyChangeReverseDirCor(dealyTime));
            }
        }

        /// <summary>
        /// curseEffect and curseCoroutine belong to the reversed-direction curse. lastCoroutine is
        /// the timer started by ChangeAddedSpeed.
        /// </summary>
        GameObject curseEffect = null;
        Coroutine curseCoroutine = null;
        Coroutine lastCoroutine = null;

        /// <summary>
        /// This effect and timer pair belongs to StopMoveImmediately and is ended by
        /// DelayResetAddedSpeed with isStopSpeedEffect false.
        /// </summary>
        GameObject stopMoveEffect = null;
        Coroutine stopMoveCoroutine = null;

        private IEnumerator DealyChangeReverseDirCor(float dealyTime)
        {
            yield return new WaitForSeconds(dealyTime);
            // Clears the handle first, so a later DealyChangeReverseDir does not try to stop this
            // finished coroutine.
            curseCoroutine = null;
            if (null != curseEffect)
            {
                EffectManager.singleton.StopEffect((int)EnumEffect.ChangeReverseDirEffect, curseEffect);
            }

            m_bIsReverseDir = false;
        }

        //延时执行改变速度
        public void DealyChangeAddedSpeed(int addSpeed, float lastTime = 0, float dealyTime = 0.3f)
        {
            // Death is only checked when called. The delayed ChangeAddedSpeed still runs if the
            // character dies during the 0.3 s wait.
            if (!m_bIsDead)
            {
                GameBehaviour.Instance.StartCoroutine(DealyChangeAddedSpeedCor(addSpeed, lastTime, dealyTime));
            }
        }

        private IEnumerator DealyChangeAddedSpeedCor(int addSpeed, float lastTime = 0, float dealyTime = 0.3f)
        {
            yield return new WaitForSeconds(dealyTime);
            ChangeAddedSpeed(addSpeed, lastTime);
        }

        /// <summary>
        /// OnTriggerFight and OnTriggerChange use this to restore base speed 0.5 s after a
        /// collision.
        /// </summary>
        private IEnumerator DealyResetSpeed(float dealyTime)
        {
            yield return new WaitForSeconds(dealyTime);
            ResetSpeed();
        }

        //暂时改变速度
        public void ChangeAddedSpeed(int addSpeed, float lastTime = 0)
        {
            // AddedSpeed changes at once. With lastTime 0 no timer starts, and the value stays
            // until something else resets it.
            AddedSpeed = addSpeed;
            if (lastTime != 0 )
            {
                // A timed change first ends any held speed skill, then cancels the previous timer
                // so only the newest duration counts. A +50 for 3 s followed one second later by
                // -30 for 2 s ends 2 s after the second call.
                StopAddedSpeedSkill(); 

                if (lastCoroutine != null)
                {
                    GameBehaviour.Instance.StopCoroutine(lastCoroutine);
                }

                lastCoroutine = GameBehaviour.Instance.StartCoroutine(DelayResetAddedSpeed(lastTime));
            }

            // For a boost, any speed effect is replaced with the boost effect. m_bIsSlowSpeed
            // records which kind speedEffect holds, so the matching id is used when stopping it.
            if (AddedSpeed > 0)
            {
                if (speedEffect != null)
                {
                    if(m_bIsSlowSpeed)
                    {
                        EffectManager.singleton.StopEffect((int)EnumEffect.ReduceSpeedSkillTimeEffect, speedEffect);
                    }
                    else
                    {
                        EffectManager.singleton.StopEffect((int)EnumEffect.AddedSpeedSkillTimeEffect, speedEffect);
                    }
                    speedEffect = null;
                }

                speedEffect = EffectManager.singleton.PlayEffect((int)EnumEffect.AddedSpeedSkillTimeEffect, this, 0);
                m_bIsSlowSpeed = false;
            }
            else if (AddedSpeed < 0)
            {
                StopAddedSpeedSkill();

                if (speedEffect != null)
                {
                    if(m_bIsSlowSpeed)
                    {
                        EffectManager.singleton.StopEffect((int)EnumEffect.ReduceSpeedSkillTimeEffect, speedEffect);
                    }
                    else
                    {
                        EffectManager.singleton.StopEffect((int)EnumEffect.AddedSpeedSkillTimeEffect, speedEffect);
                    }
                    speedEffect = null;
                }

                PlayAnim(EnumAnimType.eAnimType_ReduceSpeed, true);
                speedEffect = EffectManager.singleton.PlayEffect((int)EnumEffect.ReduceSpeedSkillTimeEffect, this, 0);
                m_bIsSlowSpeed = true;
            }
        }

        //点击大画面停止玩家
        public void StopMoveImmediately(float lastTime = 0)
        {
            // Cancels the previous stop timer so the latest lastTime wins.
            if(null != stopMoveCoroutine)
            {
                GameBehaviour.Instance.StopCoroutine(stopMoveCoroutine);
            }

            StopAddedSpeedSkill();
            // Movement and type changes stay off until DelayResetAddedSpeed, running with
            // isStopSpeedEffect false, clears stopMoveCoroutine and turns them back on.
            IsAllowMove = false;
            m_bIsAllowChangeType = false;

            stopMoveCoroutine = GameBehaviour.Instance.StartCoroutine(DelayResetAddedSpeed(lastTime,false));

            if(stopMoveEffect != null)
            {
                // Uses the raw effect id 21 rather than an EnumEffect member. DelayResetAddedSpeed
                // stops it with the same number.
                EffectManager.singleton.StopEffect(21, stopMoveEffect);
                stopMoveEffect = null;
            }

            PlayAnim(EnumAnimType.eAnimType_ReduceSpeed, true);
      
            stopMoveEffect = EffectManager.singleton.PlayEffect(21, this, 0);
        }

        //技能区 加速之剑、加速之履
        public void AddSpeedSkill(int addSpeed, bool isShowEffect = true)
        {
            // With no speed effect present, a stale slow flag is cleared so the skill can apply
            // its boost.
            if(speedEffect == null)
            {
                m_bIsSlowSpeed = false;
            }
            // While a ChangeAddedSpeed slow is active, the skill leaves AddedSpeed alone. It only
            // removes its own effect and replays the slow animation, unless the character is dead.
            if(m_bIsSlowSpeed)
            {
                if (addSpeedSkillEffect != null)
                {
                    if(!m_bIsDead)
                        PlayAnim(EnumAnimType.eAnimType_ReduceSpeed, true);
                    EffectManager.singleton.StopEffect((int)EnumEffect.AddedSpeedSkillTimeEffect, addSpeedSkillEffect);
                    isShowEffect = true;
                    addSpeedSkillEffect = null;
                }
            }
            else
            {
                // Otherwise the skill writes AddedSpeed directly, overwriting any value set by
                // ChangeAddedSpeed. A negative addSpeed changes speed without touching any effect.
                AddedSpeed = addSpeed;
                if (AddedSpeed > 0)
                {
                    // Per-frame calls from DealyStartAddedSpeedSkill pass false, so the effect is
                    // created only once, by StartAddedSpeedSkill.
                    if (isShowEffect)
                    {
                        addSpeedSkillEffect = EffectManager.singleton.PlayEffect((int)EnumEffect.AddedSpeedSkillTimeEffect, this, 0);
                    }
                }
                else if (AddedSpeed == 0)
                {
                    // Zero removes the effect only after the hold has ended (m_bIsChangeSpeedDown
                    // false). Both the final AddSpeedSkill(0) of the loop and
                    // DealyStopAddedSpeedSkill reach this branch.
                    if (addSpeedSkillEffect != null && !m_bIsChangeSpeedDown)
                    {
                        EffectManager.singleton.StopEffect((int)EnumEffect.AddedSpeedSkillTimeEffect, addSpeedSkillEffect);
                        isShowEffect = true;
                        addSpeedSkillEffect = null;
                    }
                }

            }
        }

        //使用道具
        public void UseItem()
        {
            // Needs both a held item and m_bIsUseItem. The item is cleared after processing, so
            // each one is applied once.
            if (currentItem != null)
            {
                if (m_bIsUseItem)
                {
                    ItemManager.singleton.ProcessPlayerItem(currentItem, this, true);
                    currentItem = null;
                }
            }
        }

        /// <summary>
        /// Shared by two timers: true means the ChangeAddedSpeed timer and false means the
        /// StopMoveImmediately timer. The flag decides which handle and which effect this run
        /// clears.
        /// </summary>
        private IEnumerator DelayResetAddedSpeed(float lastTime, bool isStopSpeedEffect = true)
        {
            yield return new WaitForSeconds(lastTime);

            if (isStopSpeedEffect)
            {
                lastCoroutine = null;
            }
            else
            {
                stopMoveCoroutine = null;
            }

            // AddedSpeed is zeroed in both cases, so the end of a stop also ends any boost or
            // slow.
            AddedSpeed = 0;

            // Movement comes back only when no stop timer remains. A boost timer that finishes
            // during a stop therefore does not free the character.
            if (stopMoveCoroutine == null )
            {
                IsAllowMove = true;
                IsAllowChangeType = true;
            }

            // A dead character keeps its speed and current animation.
            if (!IsDead)
            {
                ResetSpeed();
                PlayAnim(EnumAnimType.eAnimType_Run, true);
            }

            if (IsRole)
            {
                Singleton<AudioManager>.singleton.Play("item_effectover_jiasu");
            }

            // Only the effect owned by the finishing timer is stopped: the boost or slow effect,
            // or the stop effect.
            if (isStopSpeedEffect)
            {
                if (speedEffect != null)
                {
                    if(m_bIsSlowSpeed)
                    {
                        EffectManager.singleton.StopEffect((int)EnumEffect.ReduceSpeedSkillTimeEffect, speedEffect);
                    }
                    else
                    {
                        EffectManager.singleton.StopEffect((int)EnumEffect.AddedSpeedSkillTimeEffect, speedEffect);
                    }
                    speedEffect = null;
                }
            }
            else
            {
                if(stopMoveEffect != null)
                {
                    EffectManager.singleton.StopEffect(21, stopMoveEffect);
                    stopMoveEffect = null;
                }
            }
        }

        /// <summary>
        /// 设置位置
        /// </summary>
        /// <param name="pos">位置(XZ平面)</param>
        public void SetPosition(Vector2 pos)
        {
            // Maps the 2D point onto the ground plane: (3, 4) becomes world (3, 0, 4). Nothing
            // happens without a model.
            if (null != m_playerBehaviour)
            {
                m_playerBehaviour.SetPosition(new Vector3(pos.x, 0f, pos.y));
            }
        }

        public void SetPosition(Vector3 targetPos)
        {
            if (null != m_playerBehaviour)
            {
                m_playerBehaviour.SetPosition(targetPos);
            }
        }

        public void SetAttackTargetPosition(Vector3 targetPos)
        {
            if (null != m_playerBehaviour)
            {
                m_playerBehaviour.SetAttackTargetPosition(targetPos);
            }
        }

        /// <summary>
        /// Requires a model to exist, because there is no null check here, unlike the setters
        /// around it.
        /// </summary>
        public Vector3 GetAttackTargetPosition()
        {
            return m_playerBehaviour.GetAttackTargetPosition();
        }

        public void SetRandomPos()
        {
            // Picks a random spawn row for the current scene. Range(int, int) excludes its
            // maximum, so if the first row's id is 40 and there are 5 rows, ids 40–44 are
            // possible. This assumes consecutive ids and at least one row.
            Vector3 position = Vector3.zero;
            List<DataBornpoint> bornPointList = DataBornpointManager.Instance.GetDataListBySceneId(GameSceneManager.singleton.SceneIndex);
            int BornPointId = UnityEngine.Random.Range(bornPointList[0].Id, bornPointList[0].Id + bornPointList.Count);
            DataBornpoint BornPoint = DataBornpointManager.Instance.GetDataById(BornPointId);
            if (IsRole)
                m_log.Debug("出生点为：" + BornPoint.X + "," + BornPoint.Y + "," + BornPoint.Z);
            position.x = BornPoint.X;
            position.y = BornPoint.Y;
            position.z = BornPoint.Z;

            SetPosition(position);
        }

        public void SetRandomDir()
        {
            // Each component is drawn uniformly from -1 to 1 and then normalized. The starting
            // Vector2.up is always overwritten.
            Vector2 dir = Vector2.up;
            dir.x = UnityEngine.Random.Range(-1f, 1f);
            dir.y = UnityEngine.Random.Range(-1f, 1f);
            SetDirection(dir.normalized);
        }

        public void SetAITargetPosition(Vector3 position)
        {
            // The target is stored even when no model exists yet.
            targetPos = position;
            if (null != m_playerBehaviour)
            {
                m_playerBehaviour.SetAITargetPosition(position);
            }
        }

        public void SetRandomAITargetPosition()
        {
            // Uses the same spawn-row draw as SetRandomPos, but sends the point to the AI as a
            // destination. OnLoadModelFinished calls this for PlayerAI after a model swap.
            Vector3 position = Vector3.zero;
            List<DataBornpoint> bornPointList = DataBornpointManager.Instance.GetDataListBySceneId(GameSceneManager.singleton.SceneIndex);
            int BornPointId = UnityEngine.Random.Range(bornPointList[0].Id, bornPointList[0].Id + bornPointList.Count);
            DataBornpoint BornPoint = DataBornpointManager.Instance.GetDataById(BornPointId);
            position.x = BornPoint.X;
            position.y = BornPoint.Y;
            position.z = BornPoint.Z;

            SetAITargetPosition(position);
        }

        /// <summary>
        /// Last AI destination, written only by SetAITargetPosition.
        /// </summary>
        private Vector3 targetPos = Vector3.zero;

        /// <summary>
        /// 飞出屏幕边缘，随机产生一个反弹方向
        /// </summary>
        public void SetRandomReverseDir()
        {

            // Each component is multiplied by a random factor in [-1, 0], which flips and shrinks
            // it. With (0.6, 0.8) and factors -0.5 and -1 you get (-0.3, -0.8), which normalizes
            // to about (-0.35, -0.94).
            Vector2 dir = GetDirection();

            dir.x = dir.x * UnityEngine.Random.Range(-1f, 0f);
            dir.y = dir.y * UnityEngine.Random.Range(-1f, 0f);
            SetDirection(dir.normalized);
        }

        public void SetDirection(Vector2 direction)
        {
            // Direction changes are ignored while attacking, so a dash keeps its course.
            // SetRandomDir and SetRandomReverseDir are blocked in the same way.
            if(m_playerStateManager.CheckIsCurrentState(EnumState.eState_Attack))
                return;
            if (null != m_playerBehaviour)
            {
                m_playerBehaviour.SetDirection(direction);
            }
        }

        //範囲の中にあるもっと近くのプレヤー
        public PlayerBase GetNearestPlayer(float range)
        {
            // The search radius shrinks to each accepted distance, so later players must be at
            // least as close to replace the current pick. With range 10 and players at 8 and then
            // 5, the one at 5 is returned. Dead players and this player's own id are skipped, and
            // null means nobody is in range.
            PlayerBase player = null;
            float radius = range;
            for (int i = 0; i < PlayerManager.singleton.ListAllPlayer.Count; i++)
            {
                if (PlayerManager.singleton.ListAllPlayer[i].Id != this.Id)
                {
                    if ((PlayerManager.singleton.ListAllPlayer[i].Pos - Pos).magnitude <= radius)
                    {
                        if (PlayerManager.singleton.ListAllPlayer[i].IsDead)
                            continue;
                        player = PlayerManager.singleton.ListAllPlayer[i];
                        radius = (PlayerManager.singleton.ListAllPlayer[i].Pos - Pos).magnitude;
                    }
                }
            }

            return player;
        }

        //範囲の中にあるすべてのプレヤー
        public List<PlayerBase> GetPlayersInRange(float range)
        {
            // Builds a new list on each call. Only this player's own id is excluded; dead players
            // are not filtered out here, unlike in GetNearestPlayer.
            List<PlayerBase> listPlayer = new List<PlayerBase>();

            for (int i = 0; i < PlayerManager.singleton.ListAllPlayer.Count; i++)
            {
                if (PlayerManager.singleton.ListAllPlayer[i].Id == this.Id)
                {
                    continue;
                }

                //如果目标玩家在攻击中，则判断攻击的目标点
                if (PlayerManager.singleton.ListAllPlayer[i].StateManager.CheckIsCurrentState(EnumState.eState_Attack))
                {
                    if ((PlayerManager.singleton.ListAllPlayer[i].GetAttackTargetPosition() - Pos).magnitude <= range)
                    {
                        listPlayer.Add(PlayerManager.singleton.ListAllPlayer[i]);
                    }
                }
                else
                {
                    if ((PlayerManager.singleton.ListAllPlayer[i].Pos - Pos).magnitude <= range)
                    {
                        listPlayer.Add(PlayerManager.singleton.ListAllPlayer[i]);
                    }
                }
            }
            return listPlayer;
        }

        public Vector2 GetDirection()
        {
            // With no model, Vector2.left is returned as a fixed fallback. GetModelDirection does
            // the same.
            if (null != m_playerBehaviour)
            {
                return m_playerBehaviour.GetDirection();
            }
            return Vector2.left;
        }

        public Vector2 GetModelDirection()
        {
            if (null != m_playerBehaviour)
            {
                return m_playerBehaviour.GetModelDirection();
            }
            return Vector2.left;
		}

        public void Attack(bool attack)
        {
            if (m_playerBehaviour != null)
            {
                m_playerBehaviour.Attack(attack);
            }
        }

        public void AddItem(uint unItemTypeId)
        {
        }

        /// <summary>
        /// Returns the character to level-one values: multi-kill flags, level 1, scale 100, death,
        /// kill and streak counters, and highest point. It then reloads points and base speed from
        /// the data row. LastKillCount is left for Reborn to clear.
        /// </summary>
        public void Reset()
        {
            m_isTriplekill = false;
            m_isQuadrakill = false;
            m_isPentakill = false;
            m_islegend = false;
            m_nLevel = 1;
            m_nScale = 100;
            DeathCount = 0;
            KillCount = 0;
            m_unMutilKillCount = 0;
            m_nHighestPoint = 0;
            StopAddedSpeedSkill();
            // The same row as ChangePlayerType: the equipped skin's row for the role, the row of
            // its skin and type for the others.
            DataPlayer data = IsRole ? DataPlayerManager.Instance.GetDataById(Singleton<UserDataCenter>.singleton.StoreData.GetEquipedSkinId(m_nTypeId))
                : DataPlayerManager.Instance.GetDataById(m_skinId * 3 + m_nTypeId);
            if (null != data)
            {
                Point = data.Point;
                m_nInitSpeedValue = data.Speed;
                m_baseSpeed = m_nInitSpeedValue;
            }
        }

        /// <summary>
        /// A plain rebirth keeps points and level.
        /// </summary>
        public void Reborn()
        {
            Reborn(false);
        }

        /// <summary>
        /// 重生
        /// </summary>
        public virtual void Reborn(bool bPerfect)
        {
            // Clearing the dead flag first matters because several later steps, such as
            // ChangeScale inside AdjustLevel and the coroutines, check IsDead.
            m_bIsDead = false;
            m_baseSpeed = m_nInitSpeedValue;
            // With LastKillCount at 0, the first kill after rebirth is scored as a first kill by
            // RefreshKillerType.
            LastKillCount = 0;
            LastPoint = 0;
            // A perfect rebirth resets points before AdjustLevel, so the level and scale are then
            // recomputed from the starting points.
            if (bPerfect)
                Reset();
            SetRandomPos();
            SetRandomDir();
            AdjustLevel();
            m_playerStateManager.ChangeState(EnumState.eState_Run);
            FadeIn();
            // Every rebirth opens a protection window of the configured length.
            EnterProtect(Singleton<ConfigManager>.singleton.GetProtectTime());
            EffectManager.singleton.PlayEffect((int)EnumEffect.ReviveBodyTwinkleFlashEffect, this);
            m_fLastRebornTime = UnityEngine.Time.time;

            if (this.IsRole)
            {
                // Restores camera following for the role, which the fall death in Update turns
                // off.
                CameraManager.singleton.SetUpdatePosition(true);
            }
        }

        /// <summary>
        /// Only the role adds to this, in Update, while the speed skill drains stamina.
        /// </summary>
        public float TotalAddedSpeedSkillTime
        {
            get { return m_fTotalAddedSpeedSkillTime; }
            set { m_fTotalAddedSpeedSkillTime = value; }
        }

        /// <summary>
        /// 更新
        /// </summary>
        public virtual void Update()
        {
            // Exceptions are logged as Fatal and swallowed, so one failing frame does not stop
            // later updates.
            try
            {
                // The state manager is updated even while dead, so the Dead state keeps running
                // its own logic.
                m_playerStateManager.OnUpdate();
                if (IsDead)
                {
                    return;
                }

                #region 加速技能

                // While the skill is held, m_fAddedSpeedSkillTime works as stamina from 0 to 1.
                // Each frame it drains by deltaTime * consume / m_maxStamina. With consume 20 and
                // stamina 100 it falls 0.2 per second, emptying from 1 in 5 seconds.
                if (m_bIsChangeSpeedDown)
                {
                    if (!m_bIsRecoverEnery)
                    {
                        m_fAddedSpeedSkillTime -= Time.deltaTime * (Singleton<ConfigManager>.singleton.GetAddSpeedConsume() / m_maxStamina);

                        if (IsRole)
                        {
                            // The full consume value is added once per frame, not scaled by
                            // deltaTime, so this total depends on the frame rate.
                            m_fTotalAddedSpeedSkillTime += Singleton<ConfigManager>.singleton.GetAddSpeedConsume();
                        }

                        // Once empty, stamina is clamped to 0 and the skill is stopped. For the
                        // role, the control UI also swaps back to the ready sprite.
                        if (m_fAddedSpeedSkillTime <= Mathf.Epsilon)
                        {
                            if (IsRole)
                            {
                                DlgKillShow.singleton.ShowRunSkillTip();
                                DlgControl.singleton.uiBehaviour.m_Sprite_ChangeSpeed.SetVisible(true);
                                DlgControl.singleton.uiBehaviour.m_Sprite_ChangeSpeedStop.SetVisible(false);
                            }

                            m_fAddedSpeedSkillTime = 0;
                            StopAddedSpeedSkill();
                        }
                    }
                }
                else
                {
                    // Refills only when the skill is not held and recovery has been enabled by
                    // DealyStopAddedSpeedSkill. The rate comes from PlayerRole's own character for
                    // every player, including AI. It is capped at 1, so a rate of 0.25 refills
                    // from empty in 4 s.
                    if (m_bIsRecoverEnery)
                    {
                        m_fAddedSpeedSkillTime +=  Time.deltaTime * PlayerRole.singleton.PlayerBase.GetRecoverEneryValue();
                        if(m_fAddedSpeedSkillTime >= 1)
                        {
                            m_fAddedSpeedSkillTime = 1;
                        }
                    }
                }

                #endregion

                // For the role, at most once every 2 s, a ray is cast 100 units down from one unit
                // above the character. Landing on the DangerArea layer stamps m_fFalldownTime,
                // which starts a new 2 s wait.
                if(this.IsRole && Time.time - m_fFalldownTime > 2)
                {
                    if (Physics.Raycast(this.Pos + Vector3.up, -Vector3.up, out hit, 100f))
                    {
                        if(hit.collider.gameObject.layer == LayerMask.NameToLayer("DangerArea"))
                        {
                            m_fFalldownTime = Time.time;
                        }
                    }
                }

  
                // Falling below y = -2 is a death without a killer. Points drop to 60 % and are
                // truncated, so 257 becomes 154. LastDeadByOtherAttack is cleared so DelayDead
                // skips the destroy flash, and the role's camera stops following until Reborn.
                if (Pos.y < -2 && !IsDead)
                {
                    Point = (int)(Point * 0.6f);
                    LastDeadByOtherAttack = false;
                    if (IsRole)
                    {
                        Singleton<AudioManager>.singleton.Play("player_falldown");
                        Singleton<CameraManager>.singleton.SetUpdatePosition(false);
                    }
                    OnDead();
                }

            }
            catch (Exception ex)
            {
                m_log.Fatal(ex.ToString());
            }
        }

        //被击
        public void OnBeAttack(Vector3 dir)
        {
            // The world-space push keeps only x and z, as a ground-plane direction. The state is
            // switched to BeAttack before the shot parameters are handed to the state manager.
            Vector2 attackDir = new Vector2(dir.x, dir.z);
            m_fLastBeAttackedTime = Time.time;
            ParamShot paramShot = new ParamShot();
            paramShot.Direction = attackDir;
            m_playerStateManager.ChangeState(EnumState.eState_BeAttack);
            m_playerStateManager.OnBeAttack(paramShot);
        }

        /// <summary>
        /// 最高記録リストの[最高得点]
        /// </summary>
        public int HighestPoint
        {
            // The getter raises the stored record to the current points before returning it, so
            // reading the property can change it. The setter can lower it.
            get
            {
                if (m_nPoint > m_nHighestPoint)
                {
                    m_nHighestPoint = m_nPoint;
                }
                return m_nHighestPoint;
            }
            set { m_nHighestPoint = value; }
        }

        //死亡
        public void OnDead()
        {
            // Bookkeeping happens at once, while the switch to the Dead state waits 0.2 s in
            // DelayDead. This lets OnTriggerFight set LastDeadByOtherAttack after calling OnDead
            // and still have DelayDead see it.
            DeathCount++;
            m_bIsDead = true;
            m_fDeadStartTime = Time.time;
            m_fKillOtherAfterTime = Time.time;
            // Dying ends any multi-kill streak and resets the kill timer, so a streak cannot
            // continue across a death.
            m_unMutilKillCount = 0;
            IsAllowAddedSpeedSkill = false;
            IsReverseDir = false;
            if (m_nPoint > m_nHighestPoint)
            {
                m_nHighestPoint = m_nPoint;
            }

            GameBehaviour.Instance.StartCoroutine(DelayDead(0.2f));

            // Protection and its effect end at death. The speed effect below is stopped using
            // whichever id matches m_bIsSlowSpeed.
            if(protectCoroutine != null)
            {
                if (protectEffect != null)
                {
                    EffectManager.singleton.StopEffect((int)EnumEffect.EnterProtectEffect, protectEffect);
                    protectEffect = null;
                }
                GameBehaviour.Instance.StopCoroutine(protectCoroutine);
            }

            if (speedEffect != null)
            {
                if(m_bIsSlowSpeed)
                {
                    EffectManager.singleton.StopEffect((int)EnumEffect.ReduceSpeedSkillTimeEffect, speedEffect);
                }
                else
                {
                    EffectManager.singleton.StopEffect((int)EnumEffect.AddedSpeedSkillTimeEffect, speedEffect);
                }
                speedEffect = null;
            }

        }

        private IEnumerator DelayDead(float deadDealyTime)
        {
            yield return new WaitForSeconds(deadDealyTime);

            // Only deaths caused by another player play the body-destroy flash. Falls do not.
            if (LastDeadByOtherAttack)
            {
                EffectManager.singleton.PlayEffect((int)EnumEffect.UserBodyDestoryFlashEffect, this, 0);
            }

            DlgMiniMap.singleton.Refresh(this);
            m_playerStateManager.ChangeState(EnumState.eState_Dead);
        }

        //触碰到别的玩家
        public void OnTriggerPlayer()
        {
            // CheckTrigger compares against this time to hold off type changes right after
            // touching another player.
            m_fLastTriggerPlayerTime = Time.time;

            if (IsRole)
            {
                Singleton<AudioManager>.singleton.Play("hit_player");
            }
        }

        public int NextType
        {
            get
            {
                // Cycles the three type ids: 1 gives 3, 2 gives 1 and 3 gives 2. CheckTrigger uses
                // the same formula.
                return (this.m_nTypeId + 1) % 3 + 1;
            }
        }

        /// <summary>
        /// 查看和目标玩家是否进入战斗
        /// </summary>
        public void CheckTrigger(bool changeNow = false)
        {
            // A character of type PLAYER_TYPE_WUDI never changes type here.
            if (m_nTypeId == PLAYER_TYPE_WUDI)
            { 
                return;
            }

            if (IsDead) return;
            if (m_bIsAllowChangeType)
            {
                // Switches only after more than FlyDuration plus the after-fly time has passed
                // since the last touch. Inside that window the character just gets its movement
                // back.
                if (Time.time - m_fLastTriggerPlayerTime > FlyDuration + Singleton<ConfigManager>.singleton.GetAfterFlyDuration())
                {
                    int nextType = (this.m_nTypeId + 1) % 3 + 1;

                    // changeNow swaps at once. Otherwise the character is frozen at speed 0 with
                    // the switch effect and animation, and ChangePlayerTypeDelay swaps after the
                    // stiff duration, then restores speed and movement.
                    if(changeNow)
                    {
                        ChangePlayerType(nextType);
                    }
                    else
                    {
                        SetSpeed(0);
                        changeTypeEffect = EffectManager.singleton.PlayEffect((int)EnumEffect.ChangePlayerTypeEffect, this, 0);
                        GameBehaviour.Instance.StartCoroutine(ChangePlayerTypeDelay(nextType, Singleton<ConfigManager>.singleton.GetStiffDuration()));
                        PlayAnim(EnumAnimType.eAnimType_SWITCH);
                    }
                }
                else
                {
                    IsAllowMove = true;
                }
            }
            else
            {
                // When type changes are not allowed, the character goes straight back to running.
                IsAllowMove = true;
                PlayAnim(EnumAnimType.eAnimType_Run);
                this.StateManager.ChangeState(EnumState.eState_Run);
            }
        }

        /// <summary>
        /// Kept so OnLoadModelFinished can re-attach it and ChangeEffectScale can resize it. It is
        /// not stopped in the code shown.
        /// </summary>
        private GameObject changeTypeEffect;

        //触发和其他玩家战斗
        public void OnTriggerFight(PlayerBase targetPlayer)
        {
            if (m_bIsDead)
            {
                return;
            }

            if (targetPlayer == null)
            {
                return;
            }
            // Turns off type changes for the attacker. In the code shown, DelayResetAddedSpeed is
            // what sets IsAllowChangeType back to true.
            IsAllowChangeType = false;
            // Pushes the target along the attacker-to-target line.
            targetPlayer.OnBeAttack(targetPlayer.Pos - Pos);

            // A living target is killed, and the flag is set before DelayDead's 0.2 s wait ends,
            // so the destroy flash plays.
            if (!targetPlayer.IsDead)
            {
                targetPlayer.OnDead();
                targetPlayer.LastDeadByOtherAttack = true;
            }

            // Any dead target, including one already dead before this call, is credited as a kill
            // through OnKillEnemy. The sounds depend on whether the role is the victim or the
            // winner.
            if (targetPlayer.IsDead)
            {
                //杂鱼死亡提示
                if(targetPlayer.IsRole)
                {
                    PlayerRole.singleton.OnBeKill(this);
                    Singleton<AudioManager>.singleton.Play("killed");
                }
                else if(IsRole)
                {
                    Singleton<AudioManager>.singleton.Play("win");
                }


                OnKillEnemy(targetPlayer);
            }

            // Base speed is restored after 0.5 s unless this character is mid-dash.
            if (!StateManager.CheckIsCurrentState(EnumState.eState_Attack))
            {
                GameBehaviour.Instance.StartCoroutine(DealyResetSpeed(0.5f));
            }

            // The return to running comes after the fly and after-fly time, and it is skipped if
            // the character has died by then.
            DealyChangeState(EnumState.eState_Run, FlyDuration + Singleton<ConfigManager>.singleton.GetAfterFlyDuration());
        }

        /// <summary>
        /// After the wait, item row 113 is applied to this character and its speed is reset. A
        /// missing row ends the coroutine quietly.
        /// </summary>
        private IEnumerator DealyProceessPlayerItem(float dealyTime)
        {
            yield return new WaitForSeconds(dealyTime);
            int itemId = 113;
            DataItem data = DataItemManager.Instance.GetDataById(itemId);
            if (null == data)
            {
                yield break;
            }
            ItemManager.singleton.ProcessPlayerItem(data,this,true);
            ResetSpeed();
        }

        //触发角色类型切换
        public void OnTriggerChange(PlayerBase targetPlayer)
        {
            // A dashing character gets the delayed item once the fly time ends. Otherwise its
            // speed is reset after 0.5 s.
            if (StateManager.CheckIsCurrentState(EnumState.eState_Attack))
            {
                GameBehaviour.Instance.StartCoroutine(DealyProceessPlayerItem(FlyDuration + Singleton<ConfigManager>.singleton.GetAfterFlyDuration()));
            }
            else
            {
                GameBehaviour.Instance.StartCoroutine(DealyResetSpeed(0.5f));
            }

            DealyChangeState(EnumState.eState_Run, FlyDuration + Singleton<ConfigManager>.singleton.GetAfterFlyDuration());

            //判断当前的状态是否处于冲刺状态，处于冲刺状态的角色被攻击
            if (m_playerStateManager.CheckIsCurrentState(EnumState.eState_Attack))
            {
                if(!targetPlayer.IsInProtect)
                    targetPlayer.OnBeAttack(m_playerStateManager.GetAttackDirection());
            }
        }

        private IEnumerator DelayChangePlayerType()
        {
            yield return new WaitForSeconds(0.2f);
            int newType = UnityEngine.Random.Range(1, 4);
            ChangePlayerType(newType);
        }


        //得到最高点通知
        public void OnGetTopPoint()
        {
            DlgMiniMap.singleton.Refresh(this);
        }

        //途中から抜ける
        public void OnLostTopPoint()
        {
            DlgMiniMap.singleton.Refresh(this);
        }

        public void ChangeState(EnumState state)
        {
            m_playerStateManager.ChangeState(state);
        }

        public void DealyChangeState(EnumState state,float dealyTime)
        {
            GameBehaviour.Instance.StartCoroutine(DealyChangeStateCoroutine(state, dealyTime));
        }

        private IEnumerator DealyChangeStateCoroutine(EnumState state,float dealyTime)
        {
            yield return new WaitForSeconds(dealyTime);

            // A delayed state change is dropped if the character has died in the meantime.
            if (!IsDead)
            {
                ChangeState(state);
            }
        }

        /// <summary>
        /// 与角色进行战斗信息比较，默认剪刀当前角色，石头被当前角色克制
        /// </summary>
        /// <param name="otherType">其他角色的ID</param>
        /// <returns>正数:当前对方类型信息克制　负数:跟随对方类型信息克制　０：和对方类型信息一样</returns>
        public int GetFightResult(PlayerBase otherPlayer)
        {
            // A PLAYER_TYPE_WUDI character beats every other type and draws with its own type.
            // Only this player's type is checked for it.
            int nResult = 0;
            if (TypeId == PLAYER_TYPE_WUDI)
            {
                m_log.Debug("here PlayerBase.PLAYER_TYPE_WUDI");
                if (otherPlayer.TypeId == PLAYER_TYPE_WUDI)
                {
                    nResult = 0;
                }
                else
                {
                    nResult = 1;
                }
            }
            else
            {
                // Adding PLAYER_TYPE_RANDOM - 1 keeps the left side non-negative before the
                // modulo. If PLAYER_TYPE_RANDOM - 1 is 3, type 1 against 3 gives 1, which means
                // -1, and type 3 against 1 gives 2, which means +1. Each type then loses to its
                // NextType. Any other remainder leaves 0.
                switch ((TypeId - otherPlayer.TypeId + PLAYER_TYPE_RANDOM - 1) % (PLAYER_TYPE_RANDOM - 1))
                {
                    case 0:
                        nResult  = 0;
                        break;
                    case 1:
                        nResult = -1;
                        break;
                    case 2:
                        nResult = 1;
                        break;
                }
            }
            return nResult;
        }

        /// <summary>
        /// 渐隐
        /// </summary>
        public void FadeOut()
        {
            // Hides the model and ends the protection flag, but leaves m_bActive and the
            // protection timer as they are.
            if (null != m_playerBehaviour)
            {
                IsInProtect = false;
                m_playerBehaviour.GameObjectCached.SetActive(false);
            }
        }

        /// <summary>
        /// 渐显
        /// </summary>
        public void FadeIn()
        {
            if (null != m_playerBehaviour)
            {
                m_playerBehaviour.GameObjectCached.SetActive(true);
                EffectManager.singleton.PlayEffect((int)EnumEffect.ReviveBodyTwinkleFlashEffect, this,0);
            }
        }

        public void SetColor(Color col)
        {
            if (null != m_playerBehaviour)
            {
                m_playerBehaviour.SetColor(col);
            }
        }

        public void SetTagColor(Color col)
        {
            if (null != m_playerBehaviour)
            {
                m_playerBehaviour.SetTagColor(col);
            }
        }

        /// <summary>
        /// Sets only the base speed. ResetSpeed later restores it from the data row's value.
        /// </summary>
        public void SetSpeed(int speed)
        {
            m_baseSpeed = speed;
        }

        public void ResetSpeed()
        {
            // During the tutorial, characters other than the role keep whatever SetSpeed gave
            // them, so a speed of 0 stays 0.
            if(Singleton<TutorialManager>.singleton.IsTutorialState)
            {
                if (!IsRole)
                {
                    return;
                }
            }
            //速度设置到最后再恢复
            m_baseSpeed = m_nInitSpeedValue;
        }

        public void EnableAgent(bool enable)
        {
            if (m_playerBehaviour != null)
            {
                m_playerBehaviour.EnableAgent(enable);
            }
        }

        public void PlayAnim(EnumAnimType eAnimType)
        {
            PlayAnim(eAnimType, false);
        }

        /// <summary>
        /// Animation errors are logged and not rethrown, so callers such as ChangeAddedSpeed carry
        /// on to their next steps.
        /// </summary>
        public void PlayAnim(EnumAnimType eAnimType, bool bLoop)
        {
            if (null != m_playerBehaviour)
            {
                try
                {
                    m_playerBehaviour.PlayAnim(eAnimType, bLoop);
                }
                catch (Exception ex)
                {
                    m_log.Error(ex.ToString());
                }
            }
        }

        public void PlayQueuedAnim(EnumAnimType eAnimType, bool bLoop)
        {
            if (null != m_playerBehaviour)
            {
                try
                {
                    m_playerBehaviour.PlayQueueAnim(eAnimType, bLoop);
                }
                catch (Exception ex)
                {
                    m_log.Error(ex.ToString());
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running Dispose a second time.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // m_bDisposed makes repeat calls do nothing.
            if (m_bDisposed)
            {
                return;
            }

            if (disposing)
            {
            }

            if (null != m_playerBehaviour)
            {
                UnityEngine.Object.Destroy(m_playerBehaviour.GameObjectCached);
                m_playerBehaviour = null;
            }

            m_bDisposed = true;
        }

        private void ChangeModel(string strModelFile)
        {
            // Loads synchronously from Resources. If nothing is found, the error is logged and the
            // current model stays.
            GameObject resObj = Resources.Load(strModelFile) as GameObject;
            if (null != resObj)
            {
                OnLoadModelFinished(resObj);
            }
            else
            {
                m_log.Error(string.Format("null == obj:{0}", strModelFile));
            }
        }

        private void OnLoadModelFinished(GameObject obj)
        {
            if (null == obj)
            {
                return;
            }

            // The new instance starts under PlayerRoot with an identity local transform. When a
            // model is being replaced, it takes the old local position and direction instead.
            GameObject instObj = UnityEngine.Object.Instantiate(obj);
            Transform instTrans = instObj.transform;
            instTrans.parent = GameBehaviour.Instance.PlayerRoot;
            instTrans.localPosition = Vector3.zero;
            instTrans.localScale = Vector3.one;
            instTrans.localEulerAngles = Vector3.zero;
            Vector2 direction = Vector2.zero;
            bool bChange = false;

            // Effects attached under a child of the old model are detached and their parent's name
            // is recorded. This keeps them alive when the old model is destroyed, so they can be
            // re-attached under the same-named child of the new body.
            GameObject[] arrEffect = new GameObject[] { speedEffect, protectEffect,changeTypeEffect,curseEffect,stopMoveEffect };
            string[] arrParentName = new string[] { string.Empty, string.Empty,string.Empty,string.Empty, string.Empty };
            if (null != m_playerBehaviour)
            {
                instTrans.localPosition = m_playerBehaviour.TransCached.localPosition;
                direction = m_playerBehaviour.GetDirection();

                for (int i = 0; i < arrEffect.Length; i++)
                {
                    if (null != arrEffect[i] && null != arrEffect[i].transform.parent)
                    {
                        arrParentName[i] = arrEffect[i].transform.parent.name;
                        arrEffect[i].transform.parent = null;
                    }
                }

                // Destroyed only after the effects are detached. Reversing the order would destroy
                // the effects along with the model.
                UnityEngine.Object.Destroy(m_playerBehaviour.GameObjectCached);
                m_playerBehaviour = null;
                bChange = true;
            }

            m_playerBehaviour = instObj.AddComponent<PlayerBehaviour>();
            m_playerBehaviour.PlayerBase = this;
            m_playerBehaviour.InitAgent();
            // Re-applies the stored active flag and the saved direction, which is zero on the
            // first load, and the name, to the new behaviour.
            SetActive(m_bActive);
            m_playerBehaviour.SetDirection(direction, true);
            m_playerBehaviour.SetName(m_strName);

			// Applies the current level's scale to the new body.
			ChangeScale();

            for (int i = 0; i < arrEffect.Length; i++)
            {
                if (null != arrEffect[i] && !string.IsNullOrEmpty(arrParentName[i]))
                {
                    // An effect whose old parent name is not found on the new body stays detached
                    // at the root.
                    Transform trans = Body.FindChild(arrParentName[i]);
                    if (null != trans)
                    {
                        arrEffect[i].transform.parent = trans;
                        arrEffect[i].transform.localPosition = Vector3.zero;
                    }
                }
            }

            // Only a replacement, not the first load, gives an AI a new destination and re-points
            // the role's camera and UI to the new body.
            if (bChange)
            {
                if (this is PlayerAI)
                {
                    SetRandomAITargetPosition();
                }

                if (IsRole)
                {
                    CameraManager.singleton.SetTarget(Body);
                    DlgControl.singleton.Refresh();
                    DlgRuleTip.singleton.Refresh();
                }
            }
        }

        /// <summary>
        /// AdjustLevel sets this from the level table.
        /// </summary>
        private float m_fHeadUIHeight = 0;
        public float HeadUIHeight
        {
            get { return m_fHeadUIHeight; }
            set { m_fHeadUIHeight = value; }
        }

        private void AdjustLevel()
        {
            // Scale returns to 100, then levels are walked from row 1 up. Each row whose Point
            // threshold is met copies its stats, and the first unmet row i stops the walk at level
            // i - 1. With thresholds 0, 100 and 300 and 150 points, the result is level 2, with
            // row 3 kept as nextLevelData.
            m_nScale = 100;
            DataLevel nextLevelData = null;
            for (int i = 1; i <= DataLevelManager.Instance.Count + 1; i++)
            {
                // Every row was met, so the character is at the top level. Scale and head info are
                // refreshed only if the level changed.
                if (i >= DataLevelManager.Instance.Count+1)
                {
                    if(i-1 != m_nLevel)
                    {
						m_nLevel = i - 1;
                        if(!IsDead)
                            ChangeScale();
                        DlgHeadInfo.singleton.Refresh(this);
                    }
                    
                    break;
                }

                nextLevelData = DataLevelManager.Instance.GetDataById(i);
                if (m_nPoint >= nextLevelData.Point)
                {
                    m_nScale = nextLevelData.Scale;
                    triggerFactor = nextLevelData.TriggerFactor;
                    FireSkillCooldown = nextLevelData.Cooldown;
                    m_fFlyDistance = nextLevelData.FlyDistance;
                    m_fFlyDuration = nextLevelData.FlyDuration;
                    m_fHeadUIHeight = nextLevelData.HeadUIHeight;
                    m_maxStamina = nextLevelData.Stamina;
                }
                else
                {
                    // Points below row 1's threshold give level 0. Stopping at row 2 always
                    // re-assigns level 1, and the growth effect plays only when the level rises.
                    if ((i - 1) != m_nLevel || i == 2)
                    {
                        if ((i - 1) > m_nLevel)
                            EffectManager.singleton.PlayEffect((int)EnumEffect.GrawupEffect, this, 0);

                        m_nLevel = i - 1;
                    }

                    break;
                }
            }

            if (!IsDead)
                ChangeScale();

            // For a living role, progress runs from 0 to 1. At the top level it is 1. Otherwise it
            // is 1 - remaining / needed, so 150 points against a 300 threshold, with 200 XP needed
            // for the level, gives 0.25.
            if (IsRole && !IsDead)
            {
                if (m_nLevel >= DataLevelManager.Instance.Count)
                {
                    m_levelProgress = 1.0f;
                }
                else
                {
                    int needDelta = nextLevelData.Point - m_nPoint;
                    int needTotal = DataLevelManager.Instance.GetCurrentNeededXP(m_nLevel);
                    m_levelProgress = 1.0f - (float)needDelta / needTotal;
                }

                // Camera range comes from the next row, or from the last row at the top level.
                CameraManager.singleton.SetVisionFiled(nextLevelData.Distance,nextLevelData.Height);
            }

            DlgHeadInfo.singleton.Refresh(this);
        }

        public void ReSetAnimationSpeed()
        {
            if (null != m_playerBehaviour)
            {
                m_playerBehaviour.ReSetAnimationSpeed();
            }
        }

		private void ChangeScale()
		{
			if (m_playerBehaviour != null)
			{
				// Each axis is m_nScale / BASE_SCALE. For example, 150 over a BASE_SCALE of 100
				// gives 1.5.
				m_playerBehaviour.TransCached.localScale = Vector3.one * m_nScale / BASE_SCALE;

                ChangeEffectScale();
			}

			// Runs even without a model, because ReSetAnimationSpeed checks for one itself.
			ReSetAnimationSpeed ();
		}

        /// <summary>
        /// Runs after the body's localScale has been written, and resizes the four effect handles
        /// listed below.
        /// </summary>
        private void ChangeEffectScale()
        {
            //护盾
            EffectManager.singleton.ResetPlayerEffectScale(protectEffect,this);
            //吃速度
            EffectManager.singleton.ResetPlayerEffectScale(speedEffect, this);
            //加速技能不成正比
            EffectManager.singleton.ResetPlayerEffectScale(addSpeedSkillEffect, this);
            //变身
            EffectManager.singleton.ResetPlayerEffectScale(changeTypeEffect, this);
        }

        //速度技能
        public void StartAddedSpeedSkill()
        {
            // Does nothing unless the skill is allowed. It marks the skill as held, pauses stamina
            // recovery and records the press time that DealyStopAddedSpeedSkill later compares
            // against 0.5 s.
            if(!m_bIsAllowAddedSpeedSkill)
            {
                return;
            }
            m_bIsChangeSpeedDown = true;
            m_bIsRecoverEnery = false;
            m_pressDownTime = Time.time;
          
            //操作快感！
            AddSpeedSkill((int)Singleton<ConfigManager>.singleton.GetInitAddedSpeed());
            PlayAnim(EnumAnimType.eAnimType_AddSpeed,true);
            if(IsRole)
            {
                DlgControl.singleton.TriggerFireEffect(true);
            }
            GameBehaviour.Instance.StartCoroutine(DealyStartAddedSpeedSkill());
        }

        private IEnumerator DealyStartAddedSpeedSkill()
        {
            // Runs once per frame end while held. It adds the config increment, caps the extra at
            // 465, and applies initial speed plus extra without a new effect. With an initial
            // speed of 100 and an increment of 5, three frames give 115.
            while(m_bIsChangeSpeedDown)
            {
                yield return new WaitForEndOfFrame();
                m_fAddedSpeedValue += Singleton<ConfigManager>.singleton.GetAddedSpeed();
                if (m_fAddedSpeedValue >= 465f)
                {
                    m_fAddedSpeedValue = 465f;
                }
                m_bIsRecoverEnery = false;
                AddSpeedSkill((int)(Singleton<ConfigManager>.singleton.GetInitAddedSpeed() + m_fAddedSpeedValue), false);
            }
            // Reached once DealyStopAddedSpeedSkill clears m_bIsChangeSpeedDown. Because the hold
            // has ended, the zero call removes the skill effect.
            AddSpeedSkill(0);
        }

        public bool StopAddedSpeedSkill()
        {
            // The role's control UI is refreshed every time. A living character whose skill is not
            // allowed returns false without stopping anything, while a dead one always goes on to
            // stop.
            if(IsRole)
            {
                DlgControl.singleton.TriggerFireEffect(false);
                DlgControl.singleton.Refresh();
            }

            if (!IsDead)
            {
                if (!m_bIsAllowAddedSpeedSkill)
                {
                    return false;
                }
                PlayAnim(EnumAnimType.eAnimType_Run);
            }

            GameBehaviour.Instance.StopCoroutine(DealyStartAddedSpeedSkill());
            // The hold loop in DealyStartAddedSpeedSkill exits once this coroutine clears
            // m_bIsChangeSpeedDown.
            GameBehaviour.Instance.StartCoroutine(DealyStopAddedSpeedSkill());

            return true;
        }

        private IEnumerator DealyStopAddedSpeedSkill()
        {
            // Both are cleared before the wait, so Update stops draining stamina and the hold loop
            // ends at its next check.
            m_fAddedSpeedValue = 0;
            m_bIsChangeSpeedDown = false;
            yield return new WaitForSeconds(1);

            AddSpeedSkill(0);
            // Measured after the one-second wait, so the gap is over 0.5 s unless
            // StartAddedSpeedSkill pressed again during the last half second.
            float pressUpTime = Time.time;
            if (pressUpTime - m_pressDownTime > 0.5f)
            {
                m_bIsRecoverEnery = true;
            }
        }

        //记录上次击杀间隔和玩家击杀状态
        private void RefreshKillerType()
        {
            // Called from OnKillEnemy after the counters go up but before the kill time is
            // updated, so LastKillOtherTime is the gap since the previous kill.
            EnumKillShowType killerType = EnumKillShowType.EKST_None;

            if(IsRole)
            {
                m_log.Debug("存活击杀数:" + LastKillCount + " 距离上次击杀时间:" + LastKillOtherTime + " 连杀数:" + m_unMutilKillCount);
            }

            // Each streak step needs the step stored before it and the matching streak count. For
            // kills at t=0, 3 and 5 inside the windows, the second kill gives Double with streak
            // 1, and the third gives Triple with streak 2.
            if(LastKillCount > 1 && m_unMutilKillCount == 0 && LastKillOtherTime < ConfigManager.singleton.GetDoubleKillDuration())
            {
                killerType = EnumKillShowType.EKST_DoubleKill;
            }

            if (m_unMutilKillCount == 1 && LastKillOtherTime < ConfigManager.singleton.GetTripleKillDuration() && m_eKillerType == EnumKillShowType.EKST_DoubleKill)
            {
                killerType = EnumKillShowType.EKST_TripleKill;
                m_isTriplekill = true;
            }

            if (m_eKillerType == EnumKillShowType.EKST_TripleKill && LastKillOtherTime < ConfigManager.singleton.GetMutilKillDuration() && m_unMutilKillCount == 2)
            {
                killerType = EnumKillShowType.EKST_QuadraKill;
                m_isQuadrakill = true;
            }

            if (m_eKillerType == EnumKillShowType.EKST_QuadraKill && LastKillOtherTime < ConfigManager.singleton.GetMutilKillDuration() && m_unMutilKillCount == 3)
            {
                killerType = EnumKillShowType.EKST_PentaKill;
                m_isPentakill = true;
            }

            if (m_eKillerType == EnumKillShowType.EKST_PentaKill && LastKillOtherTime < ConfigManager.singleton.GetMutilKillDuration() && m_unMutilKillCount > 3)
            {
                killerType = EnumKillShowType.EKST_PentaKill;
                m_isPentakill = true;
            }

            // A multi-kill stores its type, increments the streak and returns. Any other kill
            // resets the streak and falls through to the milestones below.
            if(killerType == EnumKillShowType.EKST_None)
            {
                m_unMutilKillCount = 0;
            }
            else
            {
                m_eKillerType = killerType;
                m_unMutilKillCount++;
                return;
            }

            // Milestones depend only on kills since rebirth. Counts 2 to 4 match nothing and give
            // None, and 9 or more also sets the legend flag.
            if (LastKillCount == 1)
            {
                killerType = EnumKillShowType.EKST_FirstBlood;
            }

            if (LastKillCount == 5)
            {
                killerType = EnumKillShowType.EKST_GaintKill;
            }

            if (LastKillCount == 6)
            {
                killerType = EnumKillShowType.EKST_BrutalSlaughter;
            }

            if (LastKillCount == 7)
            {
                killerType = EnumKillShowType.EKST_AmazingKill;
            }

            if(LastKillCount == 8)
            {
                killerType = EnumKillShowType.EKST_WowKill;
            }

            if(LastKillCount >= 9)
            {
                killerType = EnumKillShowType.EKST_Zelinan;
                m_islegend = true;
            }

            // None is stored too, so a new streak has to start again from Double.
            m_eKillerType = killerType;
        }

        ///<getFaceDirection>
        ///返回角色脸朝向
        ///</getFaceDirection>
        public Vector2 GetFaceDirection()
        {
            // Same value as GetModelDirection, including the Vector2.left fallback when there is
            // no model.
            return GetModelDirection();
        }

        ///<getCurrentLocation>
        ///返回角色当前位置
        ///</getCurrentLocation>
        public Vector3 GetCurrentLocation()
        {
            return Pos;
        }     
    }
}
