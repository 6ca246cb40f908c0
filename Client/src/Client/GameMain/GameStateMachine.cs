/*
 * Singleton state machine for the game. It registers the main, battle and tutorial states in its
 * table.
 */
using Client.StateMachine;

namespace Client.GameMain
{
    public class GameStateMachine : StateMachineBase
    {
        /// <summary>
        /// Created on first call. The base constructor runs Init, so the states are registered
        /// before the instance is returned.
        /// </summary>
        public static GameStateMachine GetInstance()
        {
            if (s_instance == null) s_instance = new GameStateMachine();
            return s_instance;
        }

        /// <summary>
        /// 创建所有状态并添加到状态机中
        /// </summary>
        override protected void Init()
        {
            // Dictionary.Add throws on a duplicate key, so each state type can be registered only
            // once.
            m_stateDictionary.Add(EnumStateType.GameStateMain, new GameStateMain());
            m_stateDictionary.Add(EnumStateType.GameStateBattle, new GameStateBattle());
            m_stateDictionary.Add(EnumStateType.GameStateTutorial, new GameStateTutorial());
        }

        #region 属性
        private static GameStateMachine s_instance;
        #endregion
    }
}
