namespace Client.Player
{
    /// <summary>
    /// 角色动画类型; PlayerBehaviour maps each to its clip.
    /// </summary>
    public enum EnumAnimType
    {
        eAnimType_Run,          // MOVE02
        eAnimType_AddSpeed,     // MOVE01
        eAnimType_ReduceSpeed,  // MOVE03
        eAnimType_BeAttacked,   // HIT
        eAnimType_Idle,         // IDLE01
        eAnimType_Dead,         // DEATH
        eAnimType_Attack,       // SKILL01
        eAnimType_SetUp,        // SKILL02
        eAnimType_SWITCH,       // SWITCH
    }
}
