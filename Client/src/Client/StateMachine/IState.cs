namespace Client.StateMachine
{
    /// <summary>
    /// 状态接口: StateMachineBase calls Exit on the old state, Enter on the new one, and Run on
    /// the current one every frame.
    /// </summary>
    public interface IState
    {
        void Enter();
        void Exit();
        void Run();
    }
}
