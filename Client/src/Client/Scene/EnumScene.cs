namespace Client.Scene
{
    /// <summary>
    /// Scenes in build order: GameSceneManager loads (int)value, and the main menu casts its level
    /// choice 1..3 to this enum. BattleRoyale is played on the BattleLevel2 scene.
    /// </summary>
    public enum EnumScene
    {
        StartScene = 0,
        BattleLevel1 = 1,
        BattleLevel2 = 2,
        BattleRoyale = 3,
    }
}
