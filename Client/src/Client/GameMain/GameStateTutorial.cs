/*
 * Tutorial state that overrides every battle hook with an empty body, so entering, leaving or
 * running it does nothing.
 */
using UnityEngine;
using Common;
using Client.UI;
using Client.UI.UICommon;
using Client.StateMachine;

namespace Client.GameMain
{
    class GameStateTutorial : GameStateBattle
    {
        public override void Enter()
        {
        }

        public override void Exit()
        {

        }

        public override void Run()
        {
        }
    }
}
