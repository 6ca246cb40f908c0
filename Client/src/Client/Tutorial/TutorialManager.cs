using System.Collections.Generic;
using Client.Common;
using Common;

namespace Client.Tutorial
{
    /// <summary>
    /// 新手引导: while IsTutorialState is set, the battle hands control to the tutorial steps
    /// here: mode card, idle, coins, monster, battle ready. A change leaves the current step
    /// (OnLeave), enters the next (OnEnter), then gives the left step its OnLaterLeave; Update runs
    /// the current step while the tutorial is on.
    /// </summary>
    class TutorialManager : Singleton<TutorialManager>
    {
        private Dictionary<EnumTutorialState, TutorialBase> m_dicTutorial = new Dictionary<EnumTutorialState, TutorialBase>();
        private EnumTutorialState m_eCurrentState = EnumTutorialState.Idle;

        public TutorialManager()
        {
            m_dicTutorial.Add(EnumTutorialState.eState_ModeBasis, new ModeBasisTutorial());
            m_dicTutorial.Add(EnumTutorialState.Idle, new IdleTutorial());
            m_dicTutorial.Add(EnumTutorialState.EnumTutoralWithCoins, new CoinsTutorial());
            m_dicTutorial.Add(EnumTutorialState.EnumTutoralWithMonster, new MonsterTutorial());
            m_dicTutorial.Add(EnumTutorialState.BATTLE_READY, new BattleReadyTutorial());
        }

        public bool IsTutorialState { get; set; }

        public bool IsCurrentTutorialState(EnumTutorialState state)
        {
            return m_eCurrentState == state;
        }

        public void ChangeTutorialState(EnumTutorialState state)
        {
            if (state == m_eCurrentState)
            {
                return;
            }

            TutorialBase lastTutorial = GetTutorial(m_eCurrentState);
            if (lastTutorial != null)
            {
                lastTutorial.OnLeave();
            }

            m_eCurrentState = state;
            TutorialBase tutorial = GetTutorial(m_eCurrentState);
            if (tutorial != null)
            {
                tutorial.OnEnter();
            }

            if (lastTutorial != null)
            {
                lastTutorial.OnLaterLeave();
            }
        }

        public void Update()
        {
            if (!IsTutorialState)
            {
                return;
            }

            TutorialBase tutorial = GetTutorial(m_eCurrentState);
            if (tutorial != null)
            {
                tutorial.Update();
            }
        }

        private TutorialBase GetTutorial(EnumTutorialState state)
        {
            TutorialBase tutorial = null;
            m_dicTutorial.TryGetValue(state, out tutorial);
            return tutorial;
        }
    }
}
