/// <summary>
/// 游戏状态类型. Default must stay 0: StateMachineBase starts at the enum's default value and
/// ignores a change to the current type, so the first real state needs a non-zero value.
/// </summary>
public enum EnumStateType
{
    Default = 0,
    GameStateMain,
    GameStateBattle,
    GameStateTutorial,
}
