/*
 * Runs one state machine per PlayerBase over five states, all created in the constructor and keyed
 * by EnumState. The constructor enters no state; Init must be called to run Run's OnEnter.
 * ChangeState calls OnLeave on the old state and then OnEnter on the new one, and per-frame
 * updates, hits and model changes go to whichever state is current. A hit moves Run to BeAttack,
 * while BeAttack and Attack return to Run after a timed delay; Idle and Dead leave only through a
 * ChangeState call from elsewhere.
 */
using System.Collections.Generic;
using norleTia;
using Config;
using Effect;
using Client.Common;
using Client.Scene;
using Utility.Export;
using Client.UI;
using Common;
using UnityEngine;

namespace Client.Player
{
    public class PlayerStateManager
    {
        /// <summary>
        /// Each state gets this manager, and uses it to reach the owner and to switch states by
        /// itself.
        /// </summary>
        public PlayerStateManager(PlayerBase owner)
        {
            this.m_owner = owner;
            m_dicState.Add(EnumState.eState_Run, new PlayerStateRun(this));
            m_dicState.Add(EnumState.eState_Idle, new PlayerStateIdle(this));
            m_dicState.Add(EnumState.eState_BeAttack, new PlayerStateBeAttacked(this));
            m_dicState.Add(EnumState.eState_Dead, new PlayerStateDead(this));
            m_dicState.Add(EnumState.eState_Attack, new PlayerStateAttack(this));
        }

        #region properties
        public PlayerBase Owner
        {
            get { return m_owner; }
        }
        #endregion

        #region interface
        public void Init()
        {
            // Sets Run directly instead of calling ChangeState, which would return false because
            // the field already starts at Run.
            m_eStateCurrent = EnumState.eState_Run;
            m_dicState[m_eStateCurrent].OnEnter();
        }

        //状态切换
        public bool ChangeState(EnumState eState)
        {
            // Asking for the current state does nothing and returns false, so a state never leaves
            // and re-enters itself.
            if (eState == m_eStateCurrent)
            {
                return false;
            }

            PlayerStateBase state = null;
            m_dicState.TryGetValue(eState, out state);
            // A state with no entry in the dictionary is refused before anything changes.
            if (state == null)
                return false;

            m_eStateLast = m_eStateCurrent;

            // The old state leaves before the new one enters: leaving BeAttack restores speed, and
            // leaving Attack calls Attack(false), before the next state sets its own values.
            m_dicState[m_eStateLast].OnLeave();

            m_eStateCurrent = eState;

            m_dicState[m_eStateCurrent].OnEnter();

            return true;
        }

        public void OnUpdate()
        {
            m_dicState[m_eStateCurrent].OnUpdate();
        }

        public void OnBeAttack(ParamShot param)
        {
            m_dicState[m_eStateCurrent].OnBeAttack(param);
        }

        public void Reset()
        {
            // Calling Reset while in Run returns false and does not re-run Run's OnEnter.
            ChangeState(EnumState.eState_Run);
        }

        public void OnChangeModel()
        {
            m_dicState[m_eStateCurrent].OnChangeModel();
        }

        public bool CheckIsCurrentState(EnumState stateToCheck)
        {
            return stateToCheck == m_eStateCurrent;
        }

        public Vector3 GetAttackDirection()
        {
            // Returns Vector3.zero outside the Attack state.
            if (CheckIsCurrentState(EnumState.eState_Attack))
            {
                PlayerStateAttack attackState = m_dicState[m_eStateCurrent] as PlayerStateAttack;
                return attackState.AttackDirection;
            }
            return Vector3.zero;
        }

        public EnumState GetCurrent()
        {
            return m_eStateCurrent;
        }
        #endregion

        #region private 
        private PlayerBase m_owner = null;
        //状态缓存
        private EnumState m_eStateLast = EnumState.eState_Run;
        //当前状态
        private EnumState m_eStateCurrent = EnumState.eState_Run;
        /// <summary>
        /// One instance per state lives as long as the owner, so state fields such as the last hit
        /// time carry over between visits.
        /// </summary>
        private Dictionary<EnumState, PlayerStateBase> m_dicState = new Dictionary<EnumState, PlayerStateBase>();
        private IXLog m_log = XLog.GetLog<PlayerStateManager>();
        #endregion
    }

    /// <summary>
    /// Every hook does nothing by default; a state overrides only the events it reacts to.
    /// </summary>
    class PlayerStateBase
    {
        public PlayerStateBase(PlayerStateManager stateManager)
        {
            m_stateManager = stateManager;
        }

        public virtual void OnEnter()
        {
        }
        public virtual void OnLeave()
        {

        }
        public virtual void OnUpdate()
        {

        }
        public virtual void OnBeAttack(ParamShot param)
        {

        }

        public virtual void OnChangeModel()
        {

        }

        protected PlayerStateManager m_stateManager = null;
    }

    class PlayerStateRun : PlayerStateBase
    {
        public PlayerStateRun(PlayerStateManager stateManager)
            : base(stateManager)
        {

        }

        public override void OnEnter()
        {
            // Entering Run restores the speed that BeAttack, Idle and Dead set to zero, and clears
            // the red tint that BeAttack applies.
            m_stateManager.Owner.ResetSpeed();
            m_fLastTime = Time.time;
            m_stateManager.Owner.PlayAnim(EnumAnimType.eAnimType_Run, true);
            m_stateManager.Owner.SetColor(Color.white);

        }

        public override void OnLeave()
        {
            
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
        }


        public override void OnBeAttack(ParamShot param)
        {
            // Switches to BeAttack first, then hands the hit back to the manager, which now passes
            // it to the BeAttacked state, so the knockback is computed for this first hit too.
            m_stateManager.ChangeState(EnumState.eState_BeAttack);
            m_stateManager.OnBeAttack(param);
        }

        public override void OnChangeModel()
        {
            m_stateManager.Owner.PlayAnim(EnumAnimType.eAnimType_Run, true);
        }

        float m_fLastTime = 0;
    }

    class PlayerStateBeAttacked : PlayerStateBase
    {
        public PlayerStateBeAttacked(PlayerStateManager stateManager)
            : base(stateManager)
        {

        }

        public override void OnEnter()
        {
            m_stateManager.Owner.PlayAnim(EnumAnimType.eAnimType_BeAttacked);
            m_stateManager.Owner.SetColor(Color.red);
            m_fLastBeAttackedTime = Time.time;
            m_stateManager.Owner.SetSpeed(0);

            // The returned effect is kept so OnLeave can stop it.
            attackedEffect = EffectManager.singleton.PlayEffect((int)EnumEffectType.EET_BEATTACK, m_stateManager.Owner, 0f);
        }

        public override void OnLeave()
        {
            m_stateManager.Owner.ResetSpeed();
            if (attackedEffect != null)
            {
                EffectManager.singleton.StopEffect((int)EnumEffectType.EET_BEATTACK, attackedEffect);
            }
        }

        public override void OnBeAttack(ParamShot param)
        {
            // A hit with no ParamShot is ignored and does not extend the stun.
            if (param == null)
                return;
            base.OnBeAttack(param);

            m_stateManager.Owner.PlayAnim(EnumAnimType.eAnimType_BeAttacked);

            // Each further hit restarts the stiff timer, so repeated hits keep the player stunned.
            m_fLastBeAttackedTime = Time.time;

            // The 2D hit direction maps x to world x and y to world z, and the target's y stays 0:
            // with Pos (1, 0, 2), direction (3, 4) normalized to (0.6, 0.8) and FlyDistance 5, the
            // target is (4, 0, 6).
            Vector2 direction = param.Direction.normalized;

            m_tempTarget = m_stateManager.Owner.Pos;
            Vector2 nextPos = direction * m_stateManager.Owner.FlyDistance;
            m_targetPosition.x = m_tempTarget.x + nextPos.x;
            m_targetPosition.z = m_tempTarget.z + nextPos.y;
            m_stateManager.Owner.SetAttackTargetPosition(m_targetPosition);

        }


        private float m_fLastBeAttackedTime = 0;
        private Vector3 m_targetPosition = Vector3.zero;
        private Vector3 m_tempTarget = Vector3.zero;
        private Vector3 m_velocity = Vector3.zero;
        private Vector3 m_direction = Vector3.zero;

        private GameObject attackedEffect = null;

        public override void OnUpdate()
        {
            base.OnUpdate();
            // A dead owner stays here; otherwise the state returns to Run on the first update
            // after the stiff duration, so a hit at 10.0 s with a 0.5 s duration leaves after 10.5
            // s.
            if (!m_stateManager.Owner.IsDead && Time.time - m_fLastBeAttackedTime > Singleton<ConfigManager>.singleton.GetStiffDuration())
            {
                m_stateManager.ChangeState(EnumState.eState_Run);
            }
        }
    }

    /// <summary>
    /// 待机: the pose held at game over, standing still.
    /// </summary>
    class PlayerStateIdle : PlayerStateBase
    {
        public PlayerStateIdle(PlayerStateManager stateManager)
            : base(stateManager)
        {

        }

        public override void OnEnter()
        {
            m_stateManager.Owner.SetSpeed(0);
            m_stateManager.Owner.PlayAnim(EnumAnimType.eAnimType_Idle, true);
        }

        public override void OnChangeModel()
        {
            // Replays the looping idle animation on a model swapped in while idle.
            m_stateManager.Owner.PlayAnim(EnumAnimType.eAnimType_Idle, true);
        }
    }

    /// <summary>
    /// 死亡: entered 0.2 s after PlayerBase.OnDead. The body is hidden until Reborn fades it in
    /// again; the role's death goes on to PlayerRole, which opens the continue screen or ends
    /// the match.
    /// </summary>
    class PlayerStateDead : PlayerStateBase
    {
        public PlayerStateDead(PlayerStateManager stateManager)
            : base(stateManager)
        {

        }

        public override void OnEnter()
        {
            // Stops movement before the death animation and the fade-out.
            m_stateManager.Owner.SetSpeed(0);
            m_stateManager.Owner.PlayAnim(EnumAnimType.eAnimType_Dead);
            m_stateManager.Owner.FadeOut();

            // Other players die without notifying PlayerRole.
            if (m_stateManager.Owner.IsRole)
            {
                PlayerRole.singleton.OnDead();
            }
        }
    }

    /// <summary>
    /// 冲刺: the fire skill. The player dashes FlyDistance along its facing with the widened
    /// charge trigger, and runs again after the flight and the after-flight time.
    /// </summary>
    class PlayerStateAttack : PlayerStateBase
    {
        public PlayerStateAttack(PlayerStateManager stateManager)
            : base(stateManager)
        {

        }

        /// <summary>
        /// Dash direction on the ground plane (y is 0); a hit target is knocked back along it.
        /// </summary>
        public Vector3 AttackDirection
        {
            get { return m_attackDirection; }
        }

        public override void OnEnter()
        {
            PlayerBase owner = m_stateManager.Owner;
            m_fStartTime = Time.time;

            // The dash follows the model's facing, not the last input direction: facing (0, 2)
            // gives (0, 0, 1), and from Pos (1, 0, 1) with FlyDistance 4 the target is (1, 0, 5).
            Vector2 dir = owner.GetModelDirection().normalized;
            m_attackDirection = new Vector3(dir.x, 0, dir.y);
            owner.SetAttackTargetPosition(owner.Pos + m_attackDirection * owner.FlyDistance);

            // Attack(true) is paired with Attack(false) in OnLeave, which runs however the state
            // is left.
            owner.Attack(true);
            owner.PlayAnim(EnumAnimType.eAnimType_Attack);
        }

        public override void OnLeave()
        {
            m_stateManager.Owner.Attack(false);
            // A wall hit during the dash stops the player until the dash is over.
            m_stateManager.Owner.IsAllowMove = true;
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            // With FlyDuration 0.4 s and an after-fly time of 0.2 s, the state returns to Run on
            // the first update more than 0.6 s after entering.
            if (Time.time - m_fStartTime > m_stateManager.Owner.FlyDuration + Singleton<ConfigManager>.singleton.GetAfterFlyDuration())
            {
                m_stateManager.ChangeState(EnumState.eState_Run);
            }
        }

        public override void OnChangeModel()
        {
            // Restarts the attack animation on a model swapped in during the dash.
            m_stateManager.Owner.PlayAnim(EnumAnimType.eAnimType_Attack);
        }

        private float m_fStartTime = 0;
        private Vector3 m_attackDirection = Vector3.zero;
    }

}
