namespace Effect
{
    /// <summary>
    /// 战斗特效, ids of the effect table (DataEffect), beside EnumEffect.
    /// </summary>
    public enum EnumEffectType
    {
        EET_BEATTACK = 1,   // 被击
    }
}
