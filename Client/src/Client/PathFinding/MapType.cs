namespace Client.PathFinding
{
    /// <summary>
    /// 地图类型, compared with the main menu's level choice: Battle is level 3, the battle
    /// royale with limited lives and no match timer.
    /// </summary>
    public enum MapType
    {
        Battle = 3,
    }
}
