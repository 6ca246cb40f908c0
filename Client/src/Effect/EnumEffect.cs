namespace Effect
{
    /// <summary>
    /// 角色特效, ids of the effect table (DataEffect) for EffectManager. Literal ids in use
    /// elsewhere: 2 born, 3 wall hit, 21 stop move.
    /// </summary>
    public enum EnumEffect
    {
        EnterProtectEffect = 4,             // 保护
        ChangeReverseDirEffect = 5,         // 反向
        ReduceSpeedSkillTimeEffect = 6,     // 减速
        AddedSpeedSkillTimeEffect = 7,      // 加速
        ReviveBodyTwinkleFlashEffect = 8,   // 复活闪烁
        UserBodyDestoryFlashEffect = 9,     // 被击杀碎裂
        ChangePlayerTypeEffect = 10,        // 变换手势
        GrawupEffect = 11,                  // 升级
    }
}
