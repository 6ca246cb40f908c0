/*
 * Base for player action states. Subclasses call Init with the character component and a check
 * window, override Enter, Exit and Run, and supply IsMatchPreCondition. IsMatchCondition combines
 * that precondition with a time window measured by IsInDuration.
 */
using Common;
using Client;
using Client.StateMachine;
using UnityEngine;

namespace Client.Player
{
    /// <summary>
    /// 角色动作状态基类
    /// 为节约性能开销，使用Update函数执行玩家控制角色运动,每帧都会执行的函数中尽量不要调用insert操作
    /// 具体由Update函数执行，是因为网络同步会有20毫秒的延迟。
    /// </summary>
    public class PlayerActionStateBase : IState
    {
        /// <summary>
        /// 负责映射的控制器对象
        /// 也可以把该基类继承MonoBehaviour，
        /// 每个实际进入状态的类型成为该对象的一个组件。
        /// </summary>
        protected CharacterBehaviour m_controller;
        protected PlayerBase m_player;

        protected float m_lastCheckTime;
        protected float m_checkDuration;

        public virtual void Enter()
        {
            
        }

        public virtual void Exit()
        {
            
        }

        public virtual void Run()
        {
            
        }

        /// <summary>
        /// 判定是否满足状态切换的条件
        /// 主要判定：
        ///1)在指定时间范围内
        ///2)满足状态自身条件
        /// </summary>
        /// <returns></returns>
        public bool IsMatchCondition()
        {
            if (IsMatchPreCondition())
            {
                // A match outside the window starts a new window, and later matches inside it do
                // not extend it. With a 0.5 s window, matches at 1.0 and 1.3 keep the start at
                // 1.0, and a match at 1.6 moves it to 1.6.
                if (!IsInDuration())
                    m_lastCheckTime = Time.time;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判定条件是否还处于有效时间内
        /// </summary>
        /// <returns></returns>
        public bool IsInDuration()
        {
            // With a check duration of 0 this is never true, so every match restarts the window.
            if (Time.time - m_lastCheckTime < m_checkDuration)
                return true;
            return false;
        }

        protected virtual void Init(CharacterBehaviour controller , float checkDuration)
        {
            m_controller = controller;
            // Player is copied at this point, so it must be set on the controller before Init is
            // called.
            m_player = controller.Player;
            m_checkDuration = checkDuration;
        }

        protected virtual bool IsMatchPreCondition() { return true; }
    }
}
