/*
 * Holds the per-fighter state of PlayerBase, for both the locally controlled role and other
 * fighters, and exposes it through properties the rest of the class and the game read. Most
 * members are plain stored values. The ones with logic either push a change into the attached
 * PlayerBehaviour (name, collider, position) or pull level-dependent values from DataLevelManager
 * by the current Level. Setting Point clamps it and calls AdjustLevel, so FlyDuration and
 * GetRecoverEneryValue follow whatever level that produces. Members that read the behaviour return
 * zero or null while no PlayerBehaviour is attached, so a fighter can be queried before its body
 * exists.
 */
using System;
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

namespace Client.Player
{
    public partial class PlayerBase:IDisposable,IHero,IFollowTarget
    {
        //保存国家名字
        private string m_sNationName = "";

        public const float BASE_SPEED = 100f;
        /// <summary>
        /// Divisor for m_nScale in the Scale getter; with this at 100, a stored 100 gives a scale
        /// factor of exactly 1.
        /// </summary>
        public const float BASE_SCALE = 100f;
        public const int PLAYER_TYPE_RANDOM = 4;
        public const int PLAYER_TYPE_WUDI = 9;

        private RaycastHit hit;
        private float m_levelProgress;
        private int m_skinId;
        private float m_fTotalAddedSpeedSkillTime = 0f;
        private int m_nHighestPoint = 0;
        private uint m_unMutilKillCount = 0;
        private bool m_bIsAllowMove = true;
        private bool m_bIsAllowAddedSpeedSkill = true;
        private bool m_bIsAllowChangeType = true;
        private bool m_bIsUseItem = true;
        /// <summary>
        /// Starts at 5 and changes only through the FireSkillCooldown setter.
        /// </summary>
        private float m_fFireSkillCooldown = 5f;
        /// <summary>
        /// Starts at 100 and is read through TriggerFactor; nothing in this file changes it.
        /// </summary>
        private int triggerFactor = 100;
        private DataItem currentItem = null;
        private PlayerStateManager m_playerStateManager = null;
        private bool m_bOperationReversed = false;
        private int m_nTypeId = 0;
        private uint m_unId = 0;
        private uint m_unEnemiesId = 0;
        private PlayerBehaviour m_playerBehaviour = null;
        private bool m_bActive = true;
        private bool m_bDisposed = false;
        private bool m_bIsError = false;
        /// <summary>
        /// Time.time at the moment of death; HasDeadTime subtracts it from the current Time.time,
        /// but only while IsDead is true.
        /// </summary>
        private float m_fDeadStartTime = 0f;
        private bool m_bRole = false;
        private bool m_bIsDead = false;
        private string m_strName = string.Empty;
        private int m_nPoint = 0;
        private int m_nLevel = 1;
        /// <summary>
        /// Size as a percentage, where 100 is normal size; Scale converts it to a factor.
        /// </summary>
        private int m_nScale = 100;
        private int m_nInitSpeedValue = 300;
        /// <summary>
        /// RealSpeed sums m_baseSpeed and m_addedSpeed, so a boost or slow kept in m_addedSpeed
        /// never overwrites the base.
        /// </summary>
        private int m_baseSpeed = 300;
        private int m_addedSpeed = 0;
        private int m_deadRange = 30;
        protected bool m_bIsChangeSpeedDown = false;
        protected bool m_bIsRecoverEnery = false;
        private float m_fAddedSpeedValue = 0f;
        private float m_pressDownTime = 0f;
        /// <summary>
        /// Speed-skill bar as a fraction that starts full at 1; the AddedSpeedSkillTime setter
        /// keeps it from going above that.
        /// </summary>
        private float m_fAddedSpeedSkillTime = 1f;
        private float m_fFlyDistance = 0f;
        private float m_fFlyDuration = 0f;
        private float m_fLastBeAttackedTime = 0f;
        private float m_fLastTriggerPlayerTime = 0f;
        private float m_fKillOtherAfterTime = 0f;
        private float m_fFalldownTime = 0f;
        private float m_fLastRebornTime = 0f;
        private EnumKillShowType m_eKillerType = EnumKillShowType.EKST_None;
        private bool m_isTriplekill = false;
        private bool m_isQuadrakill = false;
        private bool m_isPentakill = false;
        private bool m_islegend = false;
        private bool m_bIsInProtect = false;
        private bool m_bIsSlowSpeed = false;
        private GameObject speedEffect = null;
        private GameObject addSpeedSkillEffect = null;
        private GameObject protectEffect = null;
        /// <summary>
        /// Protected so derived fighters can set the target; outside code only reads it through
        /// TargetPlayerId.
        /// </summary>
        protected uint m_unTargetPlayerId = 0;
        protected uint m_unTargetCoinId = 0;
        private IXLog m_log = XLog.GetLog<PlayerBase>();
        private int m_maxStamina = 100;

        /// <summary>
        /// Read-only from outside; m_unId is assigned elsewhere in the class.
        /// </summary>
        public uint Id
        {
            get
            {
                return m_unId;
            }
        }

        public uint EnemiesId
        {
            get
            {
                return m_unEnemiesId;
            }
            set
            {
                m_unEnemiesId = value;
            }
        }

        /// <summary>
        /// For the role the getter returns whatever was set, which is empty by default. For any
        /// other fighter an empty value is filled on first read from a random row of the nation
        /// table. The value kept is the row's BannerSpriteName, not a display name.
        /// </summary>
        public string NationalName
        {
            get
            {
                if (!this.IsRole)
                {
                    if (m_sNationName.Equals(""))
                    {
                        // Random.Range with ints excludes the upper bound, so ids run from 1 to
                        // Count-1. A nation name is picked once per non-role fighter and then
                        // kept.
                        var random = UnityEngine.Random.Range(1, DataNationalManager.Instance.DataList.Count);
                        DataNational data = DataNationalManager.Instance.GetDataById(random);
                        m_sNationName = data.BannerSpriteName;
                    }
                }
                return m_sNationName;
            }
            set
            {
                m_sNationName = value;
            }
        }

        public int TypeId
        {
            get
            {
                return m_nTypeId;
            }
        }

        public uint TargetPlayerId
        {
            get
            {
                return m_unTargetPlayerId;
            }
        }

        /// <summary>
        /// Reads the behaviour's own Pos, whereas RealPos3D reads the cached transform's position.
        /// </summary>
        public Vector3 Pos
        {
            get
            {
                if (null != m_playerBehaviour)
                {
                    return m_playerBehaviour.Pos;
                }
                return Vector3.zero;
            }
        }

        public string Name
        {
            get
            {
                return m_strName;
            }
            // Setting the name while no behaviour is attached only stores it; the behaviour's
            // label is updated only if one exists at the time of the set.
            set
            {
                m_strName = value;
                if (null != m_playerBehaviour)
                {
                    m_playerBehaviour.SetName(m_strName);
                }
            }
        }

        public Vector3 RealPos3D
        {
            get
            {
                if (null != m_playerBehaviour)
                {
                    return m_playerBehaviour.TransCached.position;
                }
                return Vector3.zero;
            }
        }

        /// <summary>
        /// 角色是否存在
        /// </summary>
        /// <returns></returns>
        public bool IsPlayerExist()
        {
            // True exactly when a PlayerBehaviour is attached; the same null check guards Pos,
            // RealPos3D, Body and the Name setter.
            if (m_playerBehaviour == null)
                return false;
            else
                return true;
        }

        public int Point
        {
            get
            {
                return m_nPoint;
            }

            set
            {
                // Points never go below zero. Each assignment recomputes the level, scale and
                // stats.
                m_nPoint = value;

                // Example: assigning -20 stores 0, and AdjustLevel then works from 0.
                if (m_nPoint <= 0)
                {
                    m_nPoint = 0;
                }

                AdjustLevel();
            }
        }

        public int LastPoint
        {
            get;
            set;
        }

        public uint KillCount
        {
            get;
            set;
        }

        public uint LastKillCount
        {
            get;
            set;
        }

        public uint DeathCount
        {
            get;
            set;
        }

        /// <summary>
        /// Only PlayerBase itself can change the level. FlyDuration and GetRecoverEneryValue look
        /// up the level table by this value.
        /// </summary>
        public int Level
        {
            get
            {
                return m_nLevel;
            }
            private set
            {
                m_nLevel = value;
            }
        }

        public bool IsRole
        {
            get
            {
                return m_bRole;
            }
            set
            {
                m_bRole = value;
            }
        }

        public bool IsDead
        {
            get
            {
                return m_bIsDead;
            }
        }

        public float FireSkillCooldown
        {
            get
            {
                return m_fFireSkillCooldown;
            }
            set
            {
                m_fFireSkillCooldown = value;
            }
        }

        /// <summary>
        /// Seconds since death, measured with Time.time, and 0 while alive. Example: death at 12.5
        /// with Time.time now 15.0 gives 2.5.
        /// </summary>
        public float HasDeadTime
        {
            get
            {
                if (IsDead)
                {
                    return Time.time - m_fDeadStartTime;
                }
                return 0;
            }
        }

        public float LevelProgress
        {
            get
            { return m_levelProgress; }
        }


        //获取重生时间
        public float LastRebornTime
        {
            get
            {
                return m_fLastRebornTime;
            }

            set
            {
                m_fLastRebornTime = value;
            }
        }

        public bool LastDeadByOtherAttack
        {
            get;
            set;
        }

        public bool IsError
        {
            get
            {
                return m_bIsError;
            }
        }

        public float Scale
        {
            get
            {
                // Stored as a percentage; 150 gives 1.5.
                return m_nScale / BASE_SCALE;
            }
        }

        public Transform Body
        {
            get
            {
                if (null == m_playerBehaviour)
                {
                    return null;
                }

                return m_playerBehaviour.TransCached;
            }
        }

        public bool IsInProtect
        {
            get
            {
                return m_bIsInProtect;
            }
            set
            {
                m_bIsInProtect = value;
                // Without a behaviour only the flag changes; the collider is switched the next
                // time this setter runs with one attached.
                if (m_playerBehaviour != null)
                {
                    // Protection turns the collider off, so protected fighters neither trigger nor
                    // get hit.
                    m_playerBehaviour.EnableCollider(!m_bIsInProtect);
                }

                // Entering protection clears any old shield effect. EnterProtect then plays a new
                // one.
                if (m_bIsInProtect)
                {
                    // Setting false never stops a playing shield effect; only the true branch
                    // does. Clearing the reference after StopEffect means a second entry into
                    // protection does not stop the same object again.
                    if (protectEffect != null)
                    {
                        EffectManager.singleton.StopEffect((int)EnumEffect.EnterProtectEffect, protectEffect);
                        protectEffect = null;
                    }
                }
            }
        }

        /// <summary>
        /// Fixed at 1 whatever the fighter's Scale.
        /// </summary>
        public float Height
        {
            get { return 1; }
        }

        public Vector3 MovingPos
        {
            get { return RealPos3D;}
        }

        /// <summary>
        /// Every attachment point, both hands and the special transforms, resolves to the body
        /// transform. Each is therefore null while no behaviour is attached.
        /// </summary>
        public Transform LeftHand
        {
            get { return Body;}
        }

        public Transform RightHand
        {
            get { return Body;}
        }

        public Transform RightSpecialTrans
        {
            get { return Body; }
        }

        public Transform LeftSpecialTrans
        {
            get { return Body; }
        }

        public Transform OtherSpecialTrans
        {
            get { return Body; }
        }

        public DataItem CurrentItem
        {
            get { return currentItem; }
            set { currentItem = value; }
        }

        /// <summary>
        /// Exposes the manager held in m_playerStateManager; this file never assigns it.
        /// </summary>
        public PlayerStateManager StateManager
        {
            get {return m_playerStateManager; }
        }


        public bool OperationReversed
        {
            get { return m_bOperationReversed; }
            set { m_bOperationReversed = value; }
        }

        public int RealSpeed
        {
            get
            {
                //根据玩家的isAllowMove判断当前玩家是否允许移动
                if (!IsAllowMove)
                {
                    return 0;
                }

                // A zero base wins over any bonus: base 0 with added 50 gives 0, not 50.
                if (m_baseSpeed == 0)
                    return 0;

                // Speed is 0 when movement is blocked, the base is 0, or a slow cancels the base
                // exactly. A larger slow can still return a negative speed.
                if (m_baseSpeed + m_addedSpeed == 0)
                {
                    return 0;
                }

                // Example: base 300 with added -100 gives 200; with added 150 it gives 450.
                return m_baseSpeed + m_addedSpeed;
            }
        }

        public int AddedSpeed
        {
            get
            {
                return m_addedSpeed;
            }
            // Only PlayerBase can change the bonus; other code reads it here or sees its effect
            // through RealSpeed.
            private set
            {
                m_addedSpeed = value;
            }
        }

        public int DeadRange
        {
            get
            {
                return m_deadRange;
            }
        }

        public int TriggerFactor
        {
            get
            {
                return triggerFactor;
            }
        }

        public float AddedSpeedSkillTime
        {
            get
            {
                return m_fAddedSpeedSkillTime;
            }
            set
            {
                m_fAddedSpeedSkillTime = value;
                // The bar is capped at 1 (full) but can be set below zero.
                if(m_fAddedSpeedSkillTime >= 1)
                {
                    m_fAddedSpeedSkillTime = 1;
                }
            }
        }

        public EnumKillShowType KillShowType
        {
            get
            {
                return m_eKillerType;
            }

            set
            {
                m_eKillerType = value;
            }
        }

        /// <summary>
        /// The multi-kill flags are independent plain stores; setting one never clears another, so
        /// callers must reset them themselves.
        /// </summary>
        public bool IsTriplekill
        {
            get
            {
                return m_isTriplekill;
            }

            set
            {
                m_isTriplekill = value;
            }
        }

        public bool IsQuadrakill
        {
            get
            {
                return m_isQuadrakill;
            }

            set
            {
                m_isQuadrakill = value;
            }
        }

        public bool IsPentakill
        {
            get
            {
                return m_isPentakill;
            }

            set
            {
                m_isPentakill = value;
            }
        }

        public bool Islegend
        {
            get
            {
                return m_islegend;
            }

            set
            {
                m_islegend = value;
            }
        }

        /// <summary>
        /// While false, RealSpeed reports 0 whatever the base and bonus speed are.
        /// </summary>
        public bool IsAllowMove
        {
            get
            {
                return m_bIsAllowMove;
            }
            set
            {
                m_bIsAllowMove = value;
            }
        }

        public bool IsAllowChangeType
        {
            get
            {
                return m_bIsAllowChangeType;
            }
            set
            {
                m_bIsAllowChangeType = value;
            }
        }

        public bool IsAllowAddedSpeedSkill
        {
            get
            { return m_bIsAllowAddedSpeedSkill; }
            set
            {
                m_bIsAllowAddedSpeedSkill = value;
            }
        }

        /// <summary>
        /// Unlike FlyDuration, this is a plain store and is never refreshed from the level row.
        /// </summary>
        public float FlyDistance
        {
            get { return m_fFlyDistance; }
            set { m_fFlyDistance = value; }
        }

        public float FlyDuration
        {
            get
            {
                // The flight time is re-read from the current level on every get, and falls back
                // to the last value if the level is missing.
                DataLevel data = DataLevelManager.Instance.GetDataById(Level);
                if(null != data)
                {
                    m_fFlyDuration = data.FlyDuration;
                }

                return m_fFlyDuration;
            }

            // A value set here lasts only until the next get at a level that has a row, because
            // that get overwrites it.
            set { m_fFlyDuration = value; }
        }

        public bool IsUseItem
        {
            get { return m_bIsUseItem; }
            set { m_bIsUseItem = value; }
        }

        /// <summary>
        /// Example: a level row with Enery 5 yields 0.05.
        /// </summary>
        public float GetRecoverEneryValue()
        {
            // Throws if the level row is missing. The value is a percentage per second turned into
            // a fraction.
            return DataLevelManager.Instance.GetDataById(Level).Enery / 100f;
        }

        /// <summary>
        /// Plain store with no logic of its own; callers set it and compare it against the current
        /// time themselves.
        /// </summary>
        public float LastTriggerPlayerTime
        {
            get
            {
                return m_fLastTriggerPlayerTime;
            }

            set
            {
                m_fLastTriggerPlayerTime = value;
            }
        }
    }
}
