namespace Client.Item.Builder
{
    /// <summary>
    /// 道具建造步骤, run in this order by ItemBuilderDirector.
    /// </summary>
    interface IItemBuilder
    {
        bool InitBuildData();
        bool ResLoad();
        bool SetPosition();
        bool SetScale();
        bool AddBehaviour();
    }
}
