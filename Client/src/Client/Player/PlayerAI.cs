/*
 * Drives a computer-controlled player on top of PlayerBase. Update runs at most ten times a second
 * and handles several timed jobs: re-steering through AutoMove, reacting to nearby players through
 * UpdateWarningAreaMove, picking a chase target through AutoSelectTarget, and probing the ground
 * ahead for the DangerArea layer. The chase target lives in the inherited m_unTargetPlayerId, with
 * m_unTargetCoinId as the fallback goal when no player is chased; the scanning methods write these
 * and AutoMove reads them. Each periodic step is gated by its own last-run timestamp compared with
 * Time.time, and many actions are further gated by integer dice rolls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Common;
using Client.Common;
using Config;
using Client.Item;

namespace Client.Player
{
	/// <summary>
	/// 角色AI.
	/// </summary>
	class PlayerAI : PlayerBase
	{
        /// <summary>
        /// One RaycastHit shared by every ground probe in this class; each Raycast overwrites it,
        /// so its contents only describe the probe that just ran.
        /// </summary>
        private RaycastHit hit;

        // AI搜索
        // 搜索持续时间
        private float m_searchDuration = 10.0f;
        // 搜索范围
        private float m_searchRange = 10.0f;
        // AI警告范围
        private float m_aiWarningRange = 5.0f;
        // AI警告持续时间
        private float m_aiWarningDuration = 5.0f;

        // 更新警告范围的时间
        private float m_fUpdateWarningRangeTime = 0;
        // 最后一次扫描
        private float m_fScanTargetLastTime = -100;
        // 最后一次改变方向
        private float m_fChangeDirLastTime = 0;
        // 最后一次更新
        private float m_fUpdateLastTime = 0;
        // 最后一次使用技能
        private float m_fUseSkillLastTime = 0;
        // 最后一次强制改变方向
        private float m_fForceDirectionTime = 0;
        // 最后一次自动分配属性点时间
        private float m_fAutoAddPtsTime = 0;
        // 上次复活时间
        private float m_fRebornedTime = 0;
        // 是否复活中
        private bool m_bReborned = false;
        // AI是否使用喷火技能
        private bool m_bIsAIUseFireSkill = true;
        // AI是否使用加速技能
        private bool m_bIsAIUseAddSpeedSkill = true;
        // 是否只寻找物品
        private bool m_bIsOnlyFindCoin = false;

        // AI目标角色Id
        private List<uint> m_listTargetPlayerId = new List<uint>();

		/// <summary>
		/// Besides calling the base constructor, puts the AI straight into the run state and
		/// replaces the search and warning field defaults with values from ConfigManager.
		/// </summary>
		public PlayerAI(uint unPlayerId, int nPlayerTypeId, int nSkinId):base(unPlayerId, nPlayerTypeId, nSkinId)
		{
            // 设置下次分配时刻
            m_fAutoAddPtsTime = UnityEngine.Random.Range(4.0f, 8.0f);

            // Reborn repeats this state change, so a revived AI starts moving again in the same
            // way as a newly built one.
            ChangeState(EnumState.eState_Run);

            // Configs
            m_searchRange = Singleton<ConfigManager>.singleton.GetSearchRange();
            // The config values replace the defaults of 10, 10, 5 and 5. Reborn does not reload
            // them, so values set later through the public properties survive a revive.
            m_searchDuration = Singleton<ConfigManager>.singleton.GetSearchDuration();
            m_aiWarningRange = Singleton<ConfigManager>.singleton.GetAIWarningRange();
            m_aiWarningDuration = Singleton<ConfigManager>.singleton.GetAIWarningDuration();
		}

        /// <summary>
        /// 复活
        /// </summary>
        /// <param name="bPerfect"></param>
        public override void Reborn(bool bPerfect)
        {
            // The base revive runs before the state change, so the run state is set on top of
            // whatever the base reset leaves.
            base.Reborn(bPerfect);
            
            ChangeState(EnumState.eState_Run);

            // 设置下次分配时刻
            m_fAutoAddPtsTime = UnityEngine.Random.Range(4.0f, 8.0f);
        }

        public override void Update()
        {
            // The base update runs every frame, even while dead; only the AI logic below is
            // skipped.
            base.Update();

            if (IsDead)
            {
                return;
            }

            // Throttles the AI to one pass per 0.1 s. At 60 frames a second, roughly one frame in
            // six does AI work.
            if (Time.time - m_fUpdateLastTime < 0.1f)
            {
                return;
            }
            m_fUpdateLastTime = Time.time;

            // 自动移动
            float RandomParam = (float)(Singleton<PlayerRole>.singleton.KillCount + 1);
            // The re-steer interval shrinks as the local player's KillCount grows. With 0 kills
            // the parameter is 1, giving a range of 1 to 2 s. With 4 kills it is 5, giving
            // max(0.2, 0.3) to max(0.4, 0.7), that is 0.3 to 0.7 s, which is also the floor for
            // any higher count.
            float RandomRate = UnityEngine.Random.Range(Mathf.Max(1.0f / RandomParam, 0.3f), Mathf.Max(2.0f / RandomParam, 0.7f));
            if (Time.time - m_fChangeDirLastTime > RandomRate)
            {
                AutoMove();
                m_fChangeDirLastTime = Time.time;
            }

            // In coin-only mode the AI only steers. It skips the warning reaction, the target scan
            // and the danger probe.
            if (IsOnlyFindCoin)
            {
                return;
            }            

            // 更新警告范围
            if (Time.time - m_fUpdateWarningRangeTime > m_aiWarningDuration)
            {
                UpdateWarningAreaMove();
                m_fUpdateWarningRangeTime = Time.time;
            }

            // 更新搜索范围
            if (Time.time - m_fScanTargetLastTime > m_searchDuration)
            {
                // m_fScanTargetLastTime starts at -100, so for any search duration under 100
                // seconds the first scan runs on the first eligible pass.
                AutoSelectTarget();
                m_fScanTargetLastTime = Time.time;

                // With no player target, the AI picks the nearest coin. Distances are compared
                // squared, so the start value of 10000 limits the pick to coins within 100 units.
                // If no coin qualifies, m_unTargetCoinId keeps its previous value.
                if (m_unTargetPlayerId == 0)
                {
                    // 自动寻找物品
                    float distance = 10000.0f;
                    foreach (Item.Item item in Singleton<ItemManager>.singleton.CoinItems.Values)
                    {
                        if (item == null || item.Behaviour == null)
                        {
                            continue;
                        }
                        float tempDistance = (item.Behaviour.TransCached.position - Pos).sqrMagnitude;
                        if (tempDistance < distance)
                        {
                            distance = tempDistance;
                            m_unTargetCoinId = item.ID;
                        }
                    }
                }
            }

            // After a probe finds safe ground, probing pauses for 0.5 s. A probe that finds danger
            // does not set this timestamp, so it repeats on the next pass. If the ray hits
            // nothing, neither branch runs and the probe also repeats.
            if (Time.time - m_fForceDirectionTime < 0.5f)
            {
                return;
            }
                
    		// The ray starts 2 units ahead along the body's forward and 1 unit up, then casts
    		// straight down for 100 units, so it tests the ground the AI is about to step on.
    		if(Physics.Raycast(Pos + Body.TransformVector(Vector3.forward) * 2.0f + Vector3.up, -Vector3.up, out hit, 100) )
    		{
                if(hit.collider.gameObject.layer == LayerMask.NameToLayer("DangerArea") )
                {
                    SetRandomReverseDir();
                    SetAITargetPosition(GetDirection() * 5);
                    SetRandomAITargetPosition();
                }
                else
                {
                    m_fForceDirectionTime = Time.time;
                }
            }
        }

        /// <summary>
        /// 自动移动
        /// </summary>
        private void AutoMove()
        {
            // Chases the current player target if there is one. Otherwise it falls back to the
            // remembered coin, and if that coin is gone, to the nearest coin within 100 units.
            PlayerBase player = Singleton<PlayerManager>.singleton.GetPlayer(m_unTargetPlayerId);

            // The chase branch needs a live, error-free target and coin-only mode turned off. Any
            // other case falls through to coin seeking.
            if (player != null && !player.IsError && !player.IsDead && !IsOnlyFindCoin)
            {
                SetAITargetPosition(player.Pos);

                Vector3 targetDir = player.Pos - Pos;

                // 设置方向
                Vector2 dir = new Vector2(targetDir.x, targetDir.z);
                // Each axis is scaled by its own random factor from 0 to 1, and the signs never
                // flip, so the heading stays in the target's quadrant. For example, offset (4, 3)
                // with factors 0.5 and 1 gives (2, 3).
                dir.x = dir.x * UnityEngine.Random.Range(0.0f, 1.0f);
                dir.y = dir.y * UnityEngine.Random.Range(0.0f, 1.0f);
                SetDirection(dir.normalized);

                // 自动使用技能
                int nUseItemOnly = 0;
                // When the held item is the speed-change type with a positive Param, a coin flip
                // between 0 and 1 decides whether to use only the item, skipping the fire attempt.
                if (CurrentItem != null && CurrentItem.TypeID == (int)EnumFightItemType.eFightItemType_ChangeSpeedValue && CurrentItem.Param > 0)
                    nUseItemOnly = UnityEngine.Random.Range(0, 2);

                if (nUseItemOnly < 1)
                {
                    // Fire and item are attempted only when the target is closer than FlyDistance.
                    // The fire attempt still passes through the cooldown and protect checks in
                    // UseFireSkill.
                    if (targetDir.magnitude < FlyDistance)
                    {
                        UseFireSkill(player);
                        UseItem();
                    }
                }
                else
                {
                    UseItem();
                }

                // 追击时开启加速
                int accelerationSkillChance = UnityEngine.Random.Range(0, 10 + 1);
                if (accelerationSkillChance < 3 && !m_bIsChangeSpeedDown)
                {
                    AIStartAddSpeedSkill();
                }
            }
            else
            {
                // Coin IDs can vanish from CoinItems once a coin is collected. The key check keeps
                // the indexer from throwing on a stale ID.
                if (Singleton<ItemManager>.singleton.CoinItems.ContainsKey(m_unTargetCoinId))
                {
                    // 自动寻找目标物品
                    Item.Item item = Singleton<ItemManager>.singleton.CoinItems[m_unTargetCoinId];

                    if (item != null && item.Behaviour != null)
                    {
                        Vector3 targetDir = item.Behaviour.TransCached.position - Pos;

                        // 设置方向
                        Vector2 dir = new Vector2(targetDir.x, targetDir.z);
                        dir.x = dir.x * UnityEngine.Random.Range(0.0f, 1.0f);
                        dir.y = dir.y * UnityEngine.Random.Range(0.0f, 1.0f);
                        SetDirection(dir.normalized);
                    }
                }
                else
                {
                    // 自动寻找物品
                    float distance = 100.0f;
                    // This search uses plain magnitude against 100, which gives the same 100-unit
                    // limit as the squared 10000 test in Update.
                    foreach (Item.Item item in Singleton<ItemManager>.singleton.CoinItems.Values)
                    {                        
                        if (item == null || item.Behaviour == null)
                        {
                            continue;
                        }
                        float tempDistance = (item.Behaviour.TransCached.position - Pos).magnitude;
                        if (tempDistance < distance)
                        {
                            distance = tempDistance;
                            m_unTargetCoinId = item.ID;
                        }
                    }

                    if(Singleton<ItemManager>.singleton.CoinItems.ContainsKey(m_unTargetCoinId))
                    {
                        Item.Item item = Singleton<ItemManager>.singleton.CoinItems[m_unTargetCoinId];
                        if (item != null && item.Behaviour != null)
                        {
                            Vector3 targetDir = item.Behaviour.TransCached.position - Pos;

                            // 设置方向
                            Vector2 dir = new Vector2(targetDir.x, targetDir.z);
                            dir.x = dir.x * UnityEngine.Random.Range(0.0f, 1.0f);
                            dir.y = dir.y * UnityEngine.Random.Range(0.0f, 1.0f);
                            SetDirection(dir.normalized);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 更新警告区域移动
        /// </summary>
        private void UpdateWarningAreaMove()
        {
            // Scans players within twice the warning range, for example 10 units with the default
            // of 5. The sign of GetFightResult sorts each one: positive values compete for the
            // nearest winPlayer, negative values for the nearest fightPlayer.
            List<PlayerBase> listPlayer = Singleton<PlayerManager>.singleton.ListAllPlayer;

            // 战斗力较大玩家Id
            PlayerBase winPlayer = null;
            // 战斗力较大玩家最近距离
            float closestWinDistance = 1000.0f;
            // 战斗力较小玩家Id
            PlayerBase fightPlayer = null;
            // 战斗力较小玩家最近距离
            float closestFightDistance = 1000.0f;

            foreach (PlayerBase player in listPlayer)
            {
                if(player == this || player.IsDead)
                {
                    continue;
                }

                // 判断距离
                float distance = (player.Pos - Pos).magnitude;

                if (distance < m_aiWarningRange * 2)
                {
                    if (GetFightResult(player) > 0 && distance < closestWinDistance)
                    {
                        winPlayer = player;
                        closestWinDistance = distance;
                    }
                    else if (GetFightResult(player) < 0 && distance < closestFightDistance)
                    {
                        fightPlayer = player;
                        closestFightDistance = distance;
                    }
                    else if (GetFightResult(player) == 0 && distance < closestWinDistance)
                    {
                        // A zero result closer than the current best clears winPlayer. It does not
                        // lower closestWinDistance, so a later, farther positive player can still
                        // be chosen.
                        winPlayer = null;
                    }
                }
            }

            // Fleeing from fightPlayer takes priority over chasing winPlayer. The last branch runs
            // only when winPlayer is null, not when it exists but is dead or in error.
            if (fightPlayer != null && !fightPlayer.IsError && !fightPlayer.IsDead)
            {
                Vector3 fleeingDir = fightPlayer.Pos - Pos;

                // The offset is negated to point away from the threat. The 0 to 10 axis factors
                // only jitter the heading, because the vector is normalized before use.
                Vector2 dir = -1.0f * new Vector2(fleeingDir.x, fleeingDir.z);
                dir.x = dir.x * UnityEngine.Random.Range(0.0f, 10.0f);
                dir.y = dir.y * UnityEngine.Random.Range(0.0f, 10.0f);
                // Only 5 of 11 rolls actually turn the AI away. The player target is cleared
                // either way, so AutoMove falls back to coins.
                if (UnityEngine.Random.Range(0, 10 + 1) < 5)
                {
                    SetDirection(dir.normalized);
                    SetRandomAITargetPosition();
                }
                m_unTargetPlayerId = 0;

                // When the flee heading points into a DangerArea, the AI re-rolls the flee
                // direction, reverses, retargets and tries to fire.
                if (Physics.Raycast(Pos + Body.TransformVector(Vector3.forward) * 2.0f + Vector3.up, -Vector3.up, out hit, 100))
                {
                    if (hit.collider.gameObject.layer == LayerMask.NameToLayer("DangerArea"))
                    {
                        fleeingDir = fightPlayer.Pos - Pos;

                        dir = -1.0f * new Vector2(fleeingDir.x, fleeingDir.z);
                        dir.x = dir.x * UnityEngine.Random.Range(0.0f, 10.0f);
                        dir.y = dir.y * UnityEngine.Random.Range(0.0f, 10.0f);
                        SetDirection(dir.normalized);
                        SetRandomReverseDir();
                        SetRandomAITargetPosition();
                        UseFireSkill();
                    }
                }

                // When the threat is attacking, the AI fires on 2 of 11 rolls, starts speed on 3
                // of 11 (unless slowed), stops speed on 5 of 11, and always tries its item.
                if (fightPlayer.StateManager.CheckIsCurrentState(EnumState.eState_Attack))
                {
                    int attackRate = UnityEngine.Random.Range(0, 10 + 1);
                    if (attackRate < 2)
                    {
                        UseFireSkill();
                    }

                    int accelerationSkillChance = UnityEngine.Random.Range(0, 10 + 1);
                    if (accelerationSkillChance < 3)
                    {
                        if (!m_bIsChangeSpeedDown)
                        {
                            AIStartAddSpeedSkill();
                        }
                    }

                    int stopSkillChance = UnityEngine.Random.Range(0, 10 + 1);
                    if (stopSkillChance < 5)
                    {
                        AIStopAddSpeedSkill();
                    }

                    UseItem();    
                }
            }
            else if (winPlayer != null && !winPlayer.IsError && !winPlayer.IsDead)
            {
                // A positive-result neighbour becomes the chase target until the next
                // AutoSelectTarget or flee clears it.
                m_unTargetPlayerId = winPlayer.Id;
            }
            else if (winPlayer == null)
            {
                // With nobody in reach, these actions run only when the ray hits ground: reverse
                // off a DangerArea, fire on 6 of 11 rolls, and use an item and stop speed on 8 of
                // 11.
                if (Physics.Raycast(Pos + Body.TransformVector(Vector3.forward) * 2.0f + Vector3.up, -Vector3.up, out hit, 100))
                {
                    if (hit.collider.gameObject.layer == LayerMask.NameToLayer("DangerArea"))
                    {
                        SetRandomReverseDir();
                        SetRandomAITargetPosition();
                    }

                    int attackRate = UnityEngine.Random.Range(0, 10 + 1);
                    if (attackRate < 6)
                    {
                        UseFireSkill();
                    }

                    int fleeingRate = UnityEngine.Random.Range(0, 10 + 1);
                    if (fleeingRate < 8)
                    {
                        UseItem();
                        AIStopAddSpeedSkill();
                    }
                }
            }
        }

        /// <summary>
        /// 自动选择目标
        /// </summary>
        public void AutoSelectTarget()
        {
            // 目标角色Id
            uint targetPlayerId = 0;

            // Collects every living player with a positive GetFightResult within range into the
            // reused m_listTargetPlayerId, then picks one and writes it to m_unTargetPlayerId, or
            // 0 when none qualify.
            List<PlayerBase> listPlayer = Singleton<PlayerManager>.singleton.ListAllPlayer;

            // 目标数量
            int targetCount = 0;

            foreach (PlayerBase player in listPlayer)
            {
                if (player == this || player.IsDead)
                {
                    continue;
                }
                // 检测目标数量
                if(player.TargetPlayerId == Singleton<PlayerRole>.singleton.Id)
                {
                    targetCount++;
                }

                // 判断距离
                float distanceSqr = (player.Pos - Pos).sqrMagnitude;

                // The test is squared distance against range² × 2, so the real radius is range ×
                // √2. For example, a range of 10 reaches about 14.1 units.
                if (distanceSqr < m_searchRange * m_searchRange * 2 )
                {
                    if (GetFightResult(player) > 0)
                    {
                        m_listTargetPlayerId.Add(player.Id);
                    }
                }
            }

            if (m_listTargetPlayerId.Count > 0)
            {
                int randomTarget = UnityEngine.Random.Range(1, 10 + 1);
                // The local player is chosen on a 5-in-10 roll, but only if it is not already the
                // target. When it already is, the else branch removes it, so the AI switches to
                // another candidate or to 0.
                if (m_listTargetPlayerId.Contains(Singleton<PlayerRole>.singleton.Id) && randomTarget <= 5 && m_unTargetPlayerId != Singleton<PlayerRole>.singleton.Id)
                {
                    targetPlayerId = Singleton<PlayerRole>.singleton.Id;
                }
                else
                {
                    m_listTargetPlayerId.Remove(Singleton<PlayerRole>.singleton.Id);
                    if (m_listTargetPlayerId.Count > 0)
                    {
                        int targetIndex = UnityEngine.Random.Range(0, m_listTargetPlayerId.Count);
                        targetPlayerId = m_listTargetPlayerId[targetIndex];
                    }
                }                
            }

            // The list is a field reused across calls, so clearing it keeps candidates from piling
            // up between scans.
            m_unTargetPlayerId = targetPlayerId;
            m_listTargetPlayerId.Clear();
        }

        /// <summary>
        /// 放火焰技能
        /// </summary>
        private void UseFireSkill(PlayerBase playerTarget = null)
        {
            // When fire is disabled, the method returns before the cooldown stamp, so no cooldown
            // starts.
            if (!m_bIsAIUseFireSkill)
            {
                return;
            }

            // 技能冷却时间
            if (Time.time - m_fUseSkillLastTime <= Singleton<ConfigManager>.singleton.GetSpeedSkillDuration() + FireSkillCooldown)
            {
                return;
            }

            // With a target, the attack needs both sides out of protection. A blocked attempt
            // still reaches the stamp below and starts a new cooldown.
            if (playerTarget != null)
            {
                if (!playerTarget.IsInProtect && !IsInProtect)
                {
                    ChangeState(EnumState.eState_Attack);
                }
            }
            else
            {
                ChangeState(EnumState.eState_Attack);
            }

            m_fUseSkillLastTime = Time.time;
        }

        /// <summary>
        /// 是否处于技能冷却中
        /// </summary>
        /// <returns></returns>
        public bool IsInFireSkillCoolDown()
        {
            // Matches the "<=" test in UseFireSkill. At exactly the cooldown length both treat the
            // skill as still cooling down.
            if (Time.time - m_fUseSkillLastTime > Singleton<ConfigManager>.singleton.GetSpeedSkillDuration() + FireSkillCooldown)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 检测危险区域，在危险区域时向前跑出危险区域
        /// </summary>
        public void CheckDangerArea()
        {
            // Uses the same forward-ground probe as Update, but here the AI also tries its item
            // when the ground is a DangerArea.
            if (!IsPlayerExist()) return;

            if (Physics.Raycast(Pos + Body.TransformVector(Vector3.forward) * 2.0f + Vector3.up, -Vector3.up, out hit, 100))
            {
                if (hit.collider.gameObject.layer == LayerMask.NameToLayer("DangerArea"))
                {
                    SetRandomReverseDir();
                    SetRandomAITargetPosition();
                    UseItem();
                }
            }
        }

        /// <summary>
        /// 伤害的比例
        /// AI人物最开始伤害是0点五，然后60秒后增加到0点六，再60秒后增加到0点七，再60秒后增加到0点八，再60秒后增加到0点九
        /// </summary>
        public int DamageRatio
        {
            get
            {
                // 50%
                int ratio = 50;
                // 人物伤害的比例随着人物时间的变化而变化
                float fRunningTime = UnityEngine.Time.time - Singleton<PlayerRole>.singleton.BornTime;
                // The ratio rises in steps from the local player's BornTime, not from this AI's
                // own. For example, 150 s gives 70 and 300 s or more gives 100. A negative elapsed
                // time also returns 50.
                if(fRunningTime < 60 )
                    return ratio;
                if (fRunningTime >= 60 && fRunningTime < 120)
                    ratio = 60;
                else if (fRunningTime >= 120 && fRunningTime < 180)
                    ratio = 70;
                else if (fRunningTime >= 180 && fRunningTime < 240)
                    ratio = 80;
                else if (fRunningTime >= 240 && fRunningTime < 300)
                    ratio = 90;
                else
                    ratio = 100;

                return ratio;
            }
        }

        /// <summary>
        /// 开启加速技能
        /// </summary>
        public void AIStartAddSpeedSkill()
        {
            // With the flag off, the speed skill is never started from AI code.
            if (!m_bIsAIUseAddSpeedSkill)
            {
                return;
            }

            StartAddedSpeedSkill();         
        }

        /// <summary>
        /// 停止加速技能
        /// </summary>
        public void AIStopAddSpeedSkill()
        {
            // The same flag also blocks stopping, so turning it off mid-boost leaves the AI code
            // unable to stop a boost it already started.
            if (!m_bIsAIUseAddSpeedSkill)
            {
                return;
            }

            StopAddedSpeedSkill();            
        }

        /// <summary>
        /// 搜索持续时间
        /// </summary>
        public float SearchDuration
        {
            get
            {
                return m_searchDuration;
            }
            set
            {
                // Overrides the config value. It takes effect on the next comparison in Update,
                // timed against the last scan.
                m_searchDuration = value;
            }
        }

        /// <summary>
        /// 搜索范围
        /// </summary>
        public float SearchRange
        {
            get
            {
                return m_searchRange;
            }
            set
            {
                // Read live by AutoSelectTarget, which squares it and doubles the result.
                m_searchRange = value;
            }
        }

        /// <summary>
        /// 警戒范围
        /// </summary>
        public float WarningRange
        {
            get
            {
                return m_aiWarningRange;
            }
            set
            {
                // UpdateWarningAreaMove doubles this value for its radius.
                m_aiWarningRange = value;
            }
        }
        /// <summary>
        /// 警戒持续时间
        /// </summary>
        public float WarningDuration
        {
            get
            {
                return m_aiWarningDuration;
            }
            set
            {
                // Read on each throttled pass as the interval between warning reactions.
                m_aiWarningDuration = value;
            }
        }

        /// <summary>
        /// AI是否会使用火焰技能
        /// </summary>
        public bool IsAIUseFireSkill
        {
            get
            {
                return m_bIsAIUseFireSkill;
            }
            set
            {
                // Checked at the top of UseFireSkill, so all three fire callers obey it.
                m_bIsAIUseFireSkill = value;
            }
        }

        /// <summary>
        /// AI是否会使用加速技能
        /// </summary>
        public bool IsAIUseAddSpeedSkill
        {
            get
            {
                return m_bIsAIUseAddSpeedSkill;
            }
            set
            {
                // Gates both AIStartAddSpeedSkill and AIStopAddSpeedSkill.
                m_bIsAIUseAddSpeedSkill = value;
            }
        }

        /// <summary>
        /// 是否只寻找物品
        /// </summary>
        public bool IsOnlyFindCoin
        {
            get
            {
                return m_bIsOnlyFindCoin;
            }
            set
            {
                // When true, Update returns right after AutoMove, and AutoMove skips the chase
                // branch even if a player target remains.
                m_bIsOnlyFindCoin = value;
            }
        }
	}
}
