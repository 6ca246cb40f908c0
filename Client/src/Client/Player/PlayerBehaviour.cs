/*
 * Drives one player's GameObject on the Unity side, working together with a PlayerBase that holds
 * the game state. Awake caches the transform and the sibling components. Each physics step,
 * FixedUpdate checks the PlayerBase state and picks one movement mode: a charge toward
 * attackTargetPosition, a knock-back toward it, or free running along the model heading.
 * SetDirection only sets the wanted heading, and UpdateDirection eases the shown heading toward
 * it. Attack(true) adds a widened trigger collider, OnTriggerEnter turns contacts during a charge
 * into wall stops or fights, and OnCollisionEnter handles plain body contact.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;
using UILib.XUIExt;
using UILib.XContainer;
using Client.UI.UICommon;
using Client.UI;
using LitJson;
using norleTia.Audio;
using Effect;
using Config;
using Game;
using Client.Data;
using Client;
using Utility.Export;


namespace Client.Player
{
    internal class PlayerBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Backed by m_player, so PlayerBase and m_player are the same object. It must be set
        /// before the first FixedUpdate, because FixedUpdate reads m_player without a null check.
        /// </summary>
        public PlayerBase PlayerBase
        {
            get { return  m_player;  }
            set { m_player = value;  }
        }

        public GameObject GameObjectCached { get { return m_gameObjectCached; } }
        
        public Transform TransCached { get { return m_transformCached; } }

        /// <summary>
        /// Reads the live transform each call, so the value is never stale.
        /// </summary>
        public Vector3 Pos { get { return TransCached.position; } }

        /// <summary>
        /// Destination that UpdataAI hands to the NavMeshAgent. It is written only by
        /// SetAITargetPosition.
        /// </summary>
        private Vector3 targetPos = Vector3.zero;

        public bool IsPlayCrashAnim = false; //是否播放了碰撞动画


        private Animation      m_anim                   = null;
        private MeshRenderer   m_shadowRender           = null;
        private IXUILabel      m_xuiLabelName           = null;

        private GameObject     m_gameObjectCached       = null;
        private Transform      m_transformCached        = null;
        private BoxCollider    m_boxCollider            = null;
        private Rigidbody      m_rigidBody              = null;
        private CharacterController characterController = null;

        private NavMeshAgent agent = null;

        private BoxCollider trigger = null;  //冲锋时的碰撞检测范围
        private Vector3 backupSize = Vector3.one; //碰撞检测范围的备份立方体大小

        /// <summary>
        /// Point that UpdateAttackPosition pulls the transform toward, both while charging and
        /// while being knocked back.
        /// </summary>
        Vector3 attackTargetPosition = Vector3.zero;

        private Transform      m_overHeadTransform      = null;
        private float          m_fLastBeAttackedTime    = 0;

        private PlayerBase               m_player   = null;
        private bool                     m_bShake   = false;

        /// <summary>
        /// Wanted heading on the ground plane: x maps to world x and y maps to world z.
        /// m_vec2ModelShowDir is the heading the model actually faces and moves along; it trails
        /// this value through UpdateDirection.
        /// </summary>
        protected Vector2 m_vec2Direction = Vector2.left;           // 方向
        protected Vector2 m_vec2ModelShowDir = Vector2.up;

        IXLog m_log = XLog.GetLog<PlayerBehaviour>();

        //----interface2-------
        public Vector2 GetDirection()
        {
            return m_vec2Direction;
        }

        public Vector2 GetModelDirection()
        {
            return m_vec2ModelShowDir;
        }

        public void EnableCollider(bool bEnable)
        {
            // The collider stays enabled and only the layer changes, so the effect depends on how
            // the project's layer collision settings treat the "Player" and "ProtectedPlayer"
            // layers.
            this.gameObject.layer = bEnable ? LayerMask.NameToLayer("Player") : LayerMask.NameToLayer("ProtectedPlayer");
        }

        public Vector3 GetAttackTargetPosition()
        {
            return attackTargetPosition;
        }

        //缩进无敌时，颜色变化
        public void SetTagColor(Color col)
        {
            // Renderer.material gives this renderer its own material instance, so the tint does
            // not spread to other players' shadows.
            if (m_shadowRender != null)
                m_shadowRender.material.SetColor("_Color", col);

        }

        public void SetColor(Color col)
        {
        }

        /// <summary>
        /// Runs only as a coroutine started with StartCoroutine. It waits 0.2 s and then calls
        /// SetColor with white.
        /// </summary>
        public IEnumerator DelaySetColor()
        {
            yield return new WaitForSeconds(0.2f);
            SetColor(new Color(1f, 1f, 1f));

        }
        public void SetName(string strName)
        {
            if (m_xuiLabelName != null)
            {
                m_xuiLabelName.SetText(strName);
            }
        }

        /// <summary>
        /// Without the flag, only the target heading changes and FixedUpdate turns the model
        /// gradually. With the flag, the shown heading snaps and the rotation is set at once.
        /// </summary>
        public void SetDirection(Vector2 direction, bool isImmediatelyChange = false)
        {
            m_vec2Direction = direction;
            
            //立刻更改方向
            if (isImmediatelyChange)
            {
                m_vec2ModelShowDir = (m_vec2Direction).normalized;
                Vector2 v = m_vec2ModelShowDir;
                Vector3 dir = new Vector3(v.x, 0, v.y);
                // Normalizing a zero vector gives zero, so a zero direction skips LookRotation and
                // leaves the current rotation as it is.
                if (dir != Vector3.zero)
                {
                    TransCached.rotation = Quaternion.LookRotation(dir);
                }
            }
        }

        public void SetPosition(Vector3 pos)
        {
            TransCached.position = pos;
        }

        public void SetAttackTargetPosition(Vector3 position)
        {
            attackTargetPosition = position;
        }

        //--------------------
        void UpdateDirection()
        {
            
            // The lerp factor is deltaTime * PI * the configured value. For example, with a step
            // of 0.02 and a value of 2, t is about 0.126, so each step closes about 12.6% of the
            // remaining angle gap. Vector2.Lerp clamps t at 1.
            if (!PlayerBase.StateManager.CheckIsCurrentState(EnumState.eState_Attack))
            {
                m_vec2ModelShowDir = Vector2.Lerp(
                    m_vec2ModelShowDir.normalized,
                    m_vec2Direction.normalized,
                    Time.deltaTime * Mathf.PI * ConfigManager.singleton.GetTurnDuration()).normalized;
            }
            else   //冲撞状态
            {
                // The charge state reads its own config value, so the turn rate during a charge is
                // tuned apart from normal running.
                m_vec2ModelShowDir = Vector2.Lerp(
               m_vec2ModelShowDir.normalized,
               m_vec2Direction.normalized,
               Time.deltaTime *  Mathf.PI * ConfigManager.singleton.GetAttackTurnDuration()).normalized;
            }
                        
            Vector2 v = m_vec2ModelShowDir;
            
            // The look target is level with the transform, so the rotation only changes yaw and
            // the model never tilts.
            TransCached.LookAt(TransCached.position + new Vector3(v.x, 0, v.y));
        }

        public void SetAITargetPosition(Vector3 position)
        {
            targetPos = position;
        }

        void UpdataAI()
        {
            if (agent != null)
            {
                agent.SetDestination(targetPos);
            }
        }

        void UpdatePositionAndDir()
        {
            // Zeroes horizontal physics velocity but keeps y, so gravity still acts. Collision
            // impulses do not slide the body, because horizontal movement is done by writing the
            // transform directly below.
            if (m_rigidBody != null)
                m_rigidBody.velocity = new Vector3(0, m_rigidBody.velocity.y, 0);

            UpdateDirection();

            // RealSpeed is divided by 100 to get world units per second. For example, a RealSpeed
            // of 500 gives 5 units/s, or 0.1 units in a 0.02 s step.
            float speed = m_player.RealSpeed;
            float fSpeedMagic = 100;

            Vector3 pos = TransCached.position;
            Vector2 offset = Vector3.zero;

            // When reversed, the player moves backward along the shown heading while still facing
            // it.
            if (m_player.IsReverseDir) //逆转方向
            {
                offset = -m_vec2ModelShowDir * Time.deltaTime * (speed / fSpeedMagic);
            }
            else //顺方向
            {
                offset = m_vec2ModelShowDir * Time.deltaTime * (speed / fSpeedMagic);
            }

            // The 2D y component maps to world z. Height is left to physics.
            pos.x += offset.x;
            pos.z += offset.y;
           
            TransCached.position = pos;
            
        }

        /// <summary>
        /// The charge (attack true) also steers. The knock-back (false) only translates.
        /// </summary>
        void UpdateAttackPosition(bool attack = true)
        {
            if (attack)
            {
                UpdateDirection();
            }

            if (m_player.IsAllowMove)
            {
                Vector3 targetPosition = TransCached.position;
                
                // The player moves only when within twice FlyDistance of the target. Each step
                // covers gap * deltaTime / FlyDuration. For example, a gap of 4, a step of 0.02
                // and a FlyDuration of 0.5 give a move of 0.16, so the player slows down as the
                // gap shrinks. IsAllowMove turns false after hitting a wall in OnTriggerEnter,
                // which stops this movement.
                if ((attackTargetPosition - targetPosition).magnitude < 2 * m_player.FlyDistance)
                {
                    TransCached.Translate((attackTargetPosition - targetPosition) * Time.deltaTime / m_player.FlyDuration, Space.World);
                }
            }
        }
        /// <summary>
        /// Looks up the children "Model" and "Shadow" by name. If either is missing, m_anim or
        /// m_shadowRender stays null, and the animation methods below need m_anim to be set.
        /// </summary>
        void Awake()
        {
            m_gameObjectCached = base.gameObject;
            m_transformCached = base.transform;
            
            Transform model = base.transform.Find("Model");
            if (null != model)
            {
                m_anim = model.GetComponent<Animation>();
            }

            Transform shadow = base.transform.Find("Shadow");
            if (null != shadow)
            {
                m_shadowRender = shadow.GetComponent<MeshRenderer>();
            }
            // Resets the shadow tint to white at spawn.
            SetTagColor(Color.white);

            m_boxCollider = m_transformCached.GetComponent<BoxCollider>();
            m_rigidBody = m_transformCached.GetComponent<Rigidbody>();
            characterController = m_transformCached.GetComponent<CharacterController>();
            agent = m_transformCached.GetComponent<NavMeshAgent>();

        }

        /// <summary>
        /// Must run after PlayerBase is set, since it checks the runtime type. AI players get an
        /// active agent and a kinematic body, so the agent moves them without physics fighting it.
        /// Other players get a dynamic body. A Rigidbody is required whenever an agent exists.
        /// </summary>
        public void InitAgent()
        {
            if (agent == null) return;

            if (this.PlayerBase is PlayerAI)
            {
                agent.enabled = true;
                m_rigidBody.isKinematic = true;
            }
            else
            {
                agent.enabled = false;
                m_rigidBody.isKinematic = false;
            }
        }

        public void EnableAgent(bool enable)
        {
            if (agent != null)
            {
                agent.enabled = enable;
            }
        }

        // Use this for initialization
        void Start()
        {
        }

        /// <summary>
        /// The charge state is checked first, so it wins if both checks would pass. Any state other
        /// than charge or hit falls through to normal running.
        /// </summary>
        void FixedUpdate()
        {
            if (m_player.StateManager.CheckIsCurrentState(EnumState.eState_Attack))
            {
                UpdateAttackPosition(); 
            }
            else if (m_player.StateManager.CheckIsCurrentState(EnumState.eState_BeAttack))
            {
                UpdateAttackPosition(false);
            }
            else
            {
                UpdatePositionAndDir();
            }
            
        }


        /// <summary>
        /// Returns the signed angle from A to B around the axis, after flattening both onto the
        /// plane at right angles to the axis. For example, A = right, B = forward and axis = up
        /// give Cross = down, Dot &lt; 0, so the result is -90.
        /// </summary>
        private static float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis)
        {
            // Project A and B onto the plane orthogonal target axis
            dirA = dirA - Vector3.Project(dirA, axis);
            dirB = dirB - Vector3.Project(dirB, axis);

            // Find (positive) angle between A and B
            float angle = Vector3.Angle(dirA, dirB);

            // Return angle multiplied by 1 or -1
            return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
        }

        /// <summary>
        /// Reapplies the level's animation speed to the three move clips without restarting them.
        /// It does nothing for a missing or dead player. Animation's indexer returns null for an
        /// absent clip name, which the checks here cover.
        /// </summary>
        public void ReSetAnimationSpeed()
        {
            if (m_player == null || m_player.IsDead)
            {
                return;
            }

            float speed = 1.0f;
            // The level data lookup is assumed to find an entry for m_player.Level.
            speed *= DataLevelManager.Instance.GetDataById(m_player.Level).AnimationSpeed;

            AnimationState aniState = null;
            aniState = m_anim["MOVE01"];
            if (aniState != null)
            {
                aniState.speed = speed;
            }

            aniState = m_anim["MOVE02"];
            if (aniState != null)
            {
                aniState.speed = speed;
            }
            aniState = m_anim["MOVE03"];
            if (aniState != null)
            {
                aniState.speed = speed;
            }
        }

        /// <summary>
        /// The speed argument is scaled by the level's AnimationSpeed. For example, 1.0 * 1.5 gives
        /// 1.5, and only the move clips use it. HIT, IDLE01 and DEATH are forced to speed 1 and
        /// indexed without a null check, so those clips must exist. Skill and switch clips are
        /// checked with GetClip and skipped when absent. Play stops the other clips on the same
        /// layer.
        /// </summary>
        public void PlayAnim(EnumAnimType eAnimType, bool bLoop, float speed = 1.0f)
        {
            try
            {
                AnimationState aniState = null;

                speed *= DataLevelManager.Instance.GetDataById(m_player.Level).AnimationSpeed;
                switch (eAnimType)
                {
                    case EnumAnimType.eAnimType_Run:
                        aniState = m_anim["MOVE02"];
                        if (aniState != null)
                        {
                            aniState.speed = speed;
                        }

                        m_anim.Play("MOVE02");
                        break;
                    case EnumAnimType.eAnimType_AddSpeed:
                        aniState = m_anim["MOVE01"];
                        if (aniState != null)
                        {
                            aniState.speed = speed;
                        }

                        m_anim.Play("MOVE01");
                        break;
                    case EnumAnimType.eAnimType_ReduceSpeed:
                        aniState = m_anim["MOVE03"];
                        if (aniState != null)
                        {
                            aniState.speed = speed;
                        }

                        m_anim.Play("MOVE03");
                        break;
                    case EnumAnimType.eAnimType_BeAttacked:
                        m_anim["HIT"].speed = 1.0f;
                        m_anim.Play("HIT");
                        break;
                    case EnumAnimType.eAnimType_Idle:
                        m_anim["IDLE01"].speed = 1.0f;
                        m_anim.Play("IDLE01");
                        break;
                    case EnumAnimType.eAnimType_Dead:
                        m_anim["DEATH"].speed = 1.0f;
                        m_anim.Play("DEATH");
                        
                        break;
                    case EnumAnimType.eAnimType_Attack:
                        if (m_anim.GetClip("SKILL01") != null)
                        {
                            aniState = m_anim["SKILL01"];
                            if (aniState != null)
                            {
                                aniState.speed = 1;
                            }
                            m_anim.Play("SKILL01");
                        }
                        break;
                    case EnumAnimType.eAnimType_SetUp:
                        if (m_anim.GetClip("SKILL02") != null)
                        {
                            aniState = m_anim["SKILL02"];
                            if (aniState != null)
                            {
                                // WrapMode.Once plays the clip a single time and then stops.
                                aniState.wrapMode = WrapMode.Once;
                                aniState.speed = 1;
                            }
                            
                            m_anim.Play("SKILL02");
                        }


                        break;
                    case EnumAnimType.eAnimType_SWITCH:
                        if (m_anim.GetClip("SWITCH") != null)
                        {
                            aniState = m_anim["SWITCH"];
                            if (aniState != null)
                            {
                                aniState.wrapMode = WrapMode.Once;
                                aniState.speed = 1;
                            }
                            
                            m_anim.Play("SWITCH");
                            // The switch sound plays only for the local player's own role.
                            if (m_player.IsRole)
                            {
                                AudioManager.singleton.Play("player_change");
                            }
                        }
                        break;
                }
            }catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Same clip mapping as PlayAnim, but PlayQueued starts the clip after the current ones
        /// finish. ReduceSpeed and SetUp have no case here, so those types do nothing.
        /// </summary>
        public void PlayQueueAnim(EnumAnimType eAnimType, bool bLoop, float speed = 1.0f)
        {
            try
            {
                AnimationState aniState = null;

                speed *= DataLevelManager.Instance.GetDataById(m_player.Level).AnimationSpeed;
                switch (eAnimType)
                {
                    case EnumAnimType.eAnimType_Run:
                        aniState = m_anim["MOVE02"];
                        if (aniState != null)
                        {
                            aniState.speed = speed;
                        }

                        m_anim.PlayQueued("MOVE02");
                        break;
                    case EnumAnimType.eAnimType_AddSpeed:
                        aniState = m_anim["MOVE01"];
                        if (aniState != null)
                        {
                            aniState.speed = speed;
                        }

                        m_anim.PlayQueued("MOVE01");
                        break;
                    case EnumAnimType.eAnimType_BeAttacked:
                        m_anim["HIT"].speed = 1.0f;
                        m_anim.PlayQueued("HIT");
                        break;
                    case EnumAnimType.eAnimType_Idle:
                        m_anim["IDLE01"].speed = 1.0f;
                        m_anim.PlayQueued("IDLE01");
                        break;
                    case EnumAnimType.eAnimType_Dead:
                        m_anim["DEATH"].speed = 1.0f;
                        m_anim.PlayQueued("DEATH");
                        break;
                    case EnumAnimType.eAnimType_Attack:
                        if (m_anim.GetClip("SKILL01") != null)
                        {
                            aniState = m_anim["SKILL01"];
                            if (aniState != null)
                            {
                                aniState.speed = 1;
                            }

                            m_anim.PlayQueued("SKILL01");
                        }
                        break;

                    case EnumAnimType.eAnimType_SWITCH:
                        if (m_anim.GetClip("SWITCH") != null)
                        {
                            aniState = m_anim["SWITCH"];
                            if (aniState != null)
                            {
                                aniState.wrapMode = WrapMode.Once;
                                aniState.speed = 1;
                            }

                            m_anim.PlayQueued("SWITCH");
                        }
                        break;


                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Toggles only the main box collider. The charge trigger added by Attack is not affected.
        /// </summary>
        public void FadeIn()
        {
            if (null != m_boxCollider)
            {
                m_boxCollider.enabled = true;
            }
        }

        public void FadeOut()
        {
            if (null != m_boxCollider)
            {
                m_boxCollider.enabled = false;
            }
        }

       
        /// <summary>
        /// Attack(true) adds a second BoxCollider as a trigger. It copies the main collider's
        /// center and size, then scales x and z by TriggerFactor/100. For example, a size of
        /// (1,2,1) with a TriggerFactor of 150 becomes (1.5,2,1.5). It needs m_boxCollider to be
        /// set. Calls should alternate, because Attack(false) destroys only the collider held in
        /// trigger.
        /// </summary>
        public void Attack(bool attack)
        {
            if (attack)
            {
                trigger = GameObjectCached.AddComponent<BoxCollider>();
                trigger.isTrigger = true;
                trigger.center = m_boxCollider.center;
                trigger.size = m_boxCollider.size;

                trigger.size = new Vector3(trigger.size.x * (m_player.TriggerFactor / 100.0f), trigger.size.y, trigger.size.z * (m_player.TriggerFactor / 100.0f));
            }
            else
            {
                if (trigger != null)
                {
                    // Destroy takes effect at the end of the frame. Clearing the field stops a
                    // second Attack(false) from destroying it again.
                    GameObject.Destroy(trigger);
                    trigger = null;
                }
            }
        }

        void OnTriggerEnter(Collider other)
        {
            // Contacts with other triggers are ignored, so two charge triggers touching each other
            // do not count. Only solid bodies do.
            if (other.isTrigger)
            {
                return;
            }

            //没有冲撞
            if (m_player.StateManager.CheckIsCurrentState(EnumState.eState_Attack) == false)
            {
                return;
            }
            
            //碰到墙体
            if (other.gameObject.layer == (LayerMask.NameToLayer("Block")))
            {

                // Zero speed together with IsAllowMove = false halts UpdateAttackPosition for the
                // rest of the charge.
                m_player.SetSpeed(0);
                m_player.IsAllowMove = false;
                // The log, sound and effect are played only for the local role.
                if (this.PlayerBase.IsRole)
                {
                    m_log.Debug("碰撞到墙体");
                    AudioManager.singleton.Play("hit_block");
                    EffectManager.singleton.PlayEffect(3, this.PlayerBase, 1.0f);
                }


            }

            else //碰到另一个目标
            {
                // A solid that is neither a wall nor a player ends the handling here.
                PlayerBehaviour playerObj = other.transform.GetComponent<PlayerBehaviour>();//根据碰撞到的Player对象找到基本Player
                if (null == playerObj)
                {
                    return;
                }
                PlayerBase playerBase = playerObj.PlayerBase;
                if (playerBase != null)
                {
                    if (playerBase.IsDead)
                        return;
                    if (m_player != null)
                    {
                        if (m_player.IsDead)
                        {
                            return;
                        }

                        //比较战力，胜利效果处理
                        int nFightResult = m_player.GetFightResult(playerBase); //0-输 1-赢 2-和
                        // OnTriggerPlayer is called for every outcome, and only a win adds
                        // OnTriggerFight. Unlike the collision path, a loss has no further effect
                        // here.
                        m_player.OnTriggerPlayer();
                        if (nFightResult == 1)
                        {
                            m_player.OnTriggerFight(playerBase);
                        }
                    }
                }
            }
        }

        
        /// <summary>
        /// Handles solid contacts in every state, not only during a charge. After the wall
        /// handling, the code goes on to the player check; a wall without a PlayerBehaviour returns
        /// there.
        /// </summary>
        void OnCollisionEnter(Collision collisionInfo)
        {
            //遇墙重新选方向，并转身
            if (collisionInfo.transform.gameObject.layer == (LayerMask.NameToLayer("Block")))
            {
                // An AI that hits a wall picks a new target. A TargetPlayerId of 0 means none was
                // found, so it turns at random.
                if (this.PlayerBase is PlayerAI)
                {
                    PlayerAI pAi = this.PlayerBase as PlayerAI;
                    pAi.AutoSelectTarget();
                    //没有目标，则转向
                    if (pAi.TargetPlayerId == 0)
                    {
                        pAi.SetRandomReverseDir();
                    }
                }
                
            }
            
            PlayerBehaviour playerObj = collisionInfo.transform.GetComponent<PlayerBehaviour>();//根据碰撞到的Player对象找到基本Player
            if (null == playerObj)
            {
                return;
            }
 
            PlayerBase playerBase = playerObj.PlayerBase;
            OnTriggerPlayer(playerBase);
        }

        /// <summary>
        /// On a draw, only OnTriggerPlayer runs. Both players must be alive, or nothing happens.
        /// </summary>
        void OnTriggerPlayer(PlayerBase targetPlayer)
        {
            if (targetPlayer != null)
            {
                if (targetPlayer.IsDead)
                    return;
                if (m_player != null)
                {
                    if (m_player.IsDead)
                    {
                        return;
                    }
                    m_player.OnTriggerPlayer();
                    int nFightResult = m_player.GetFightResult(targetPlayer); //0-输 1-赢 2-和

                    if (nFightResult == 0)
                    {
                        m_player.OnTriggerChange(targetPlayer); //失败，吃豆子
                    }
                    else if (nFightResult == 1)
                    {
                        m_player.OnTriggerFight(targetPlayer);
                    }
                }
            }
        }


    }
}
