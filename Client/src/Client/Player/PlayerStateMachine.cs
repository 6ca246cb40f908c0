/*
 * State machine for players; its Init override registers nothing.
 */
using Common;
using Client.StateMachine;

namespace Client.Player
{
    public class PlayerStateMachine : StateMachineBase
    {
        protected override void Init()
        {
        }

    }
}
