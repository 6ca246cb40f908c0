namespace Client.UI
{
    /// <summary>
    /// Store tab. Each value but All is a category of the store table (DataStore.Commoditycounter);
    /// All shows every category.
    /// </summary>
    public enum commoditycounter
    {
        All = 0,
        Stone = 1,
        Clipper = 2,
        Cloth = 3,
        FX = 4,
    }
}
