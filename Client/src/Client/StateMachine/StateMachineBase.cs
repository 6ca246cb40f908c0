/*
 * Holds a table of states keyed by state type, plus the current state. ChangeState exits the old
 * state and enters the new one, and Run forwards each call to the current state. Subclasses fill
 * m_stateDictionary in Init, which the constructor calls.
 */
using UnityEngine;
using Utility.Export;
using System.Collections.Generic;
using Utility;

namespace Client.StateMachine
{
    public class StateMachineBase
    {
        protected Dictionary<EnumStateType, IState> m_stateDictionary = new Dictionary<EnumStateType, IState>();
        private EnumStateType m_currentStateType;
        private IState m_currentState = null;
        public EnumStateType CurrentState
        {
            get { return this.m_currentStateType; }
        }

        public StateMachineBase()
        {
            // The virtual Init runs from this constructor, before any subclass constructor body.
            // An override can rely only on fields that are already initialised.
            Init();
        }

        protected virtual void Init()
        {
        }

        public void ChangeState(EnumStateType thisState)
        {
            Debug.Log(thisState.ToString());

            // Requesting the current state logs an error and returns without exiting or
            // re-entering it.
            if (thisState == m_currentStateType)
            {
                m_log.Error(string.Format("Same State:{0}",thisState.ToString()));
                return;
            }

            IState nextState = null;

            // A type with no registered state is ignored, and the current state is kept.
            if (m_stateDictionary.TryGetValue(thisState, out nextState))
            {
                try
                {
                    // An exception from Exit is logged and swallowed, so the switch still
                    // proceeds.
                    if (this.m_currentState != null) this.m_currentState.Exit();
                }
                catch (System.Exception e)
                {
                    m_log.Fatal(e.ToString());
                }

                // The new state is recorded before Enter. If Enter throws, the machine still
                // treats it as current and Run keeps calling it.
                this.m_currentStateType = thisState;
                this.m_currentState = nextState;

                try
                {
                    m_currentState.Enter();
                }
                catch (System.Exception e)
                {
                    m_log.Fatal(e.ToString());
                }
            }
        }

        public void Run()
        {
            if (null != m_currentState)
            {
                m_currentState.Run();
            }
        }

        private IXLog m_log = XLog.GetLog<StateMachineBase>();

        public bool IsCurrentStateEquals(EnumStateType thisStateType)
        {
            return (thisStateType == this.m_currentStateType);
        }
    }

}
