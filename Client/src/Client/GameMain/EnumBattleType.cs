/*
 * Marks a battle as either a normal or a hard battle.
 */
namespace Client.GameMain
{
    public enum EnumBattleType
    {
        NormalBattle = 0,
        HardBattle = 1,
    }

}
