namespace Client.Player
{
    /// <summary>
    /// 角色状态, one PlayerStateBase each in PlayerStateManager.
    /// </summary>
    public enum EnumState
    {
        eState_Run,         // 跑动
        eState_Idle,        // 待机, game over
        eState_BeAttack,    // 被击
        eState_Dead,        // 死亡
        eState_Attack,      // 冲刺
    }
}
